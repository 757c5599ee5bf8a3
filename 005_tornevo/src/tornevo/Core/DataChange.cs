using System;
using tornevo.Core.API;
using tornevo.Core.ORM;

namespace tornevo.Core
{
    /// <summary>
    /// Change 結果回傳
    /// </summary>
    public class DataChange : Result<SingleDataChange>
    {
        /// <summary>
        /// 物件
        /// </summary>
        /// <value></value>
        private SingleDataChange Object
        {
            get { return base.Object; }
        }

        /// <summary>
        /// 預設建構式
        /// </summary>
        public DataChange()
        {
            // The result always starts as "no change, code 0", so DBNoChangeZeroAffected holds
            // until a change is added.
            base.Object = new SingleDataChange(TypeOfChange.DBNoChange, 0);
        }

        /// <summary>
        /// 保護型態建構式
        /// </summary>
        /// <param name="type"></param>
        /// <param name="affectedcode"></param>
        /// <param name="ormfield"></param>
        protected DataChange(TypeOfChange type, int affectedcode, ORMField[] ormfield = null, string tag = null) : this()
        {
            // Runs after this() has created the inner object, so the change is added to a fresh
            // "no change" record rather than replacing it.
            Object.AddDataChange(type, affectedcode, ormfield, tag);
        }

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="type"></param>
        /// <param name="affectedcode"></param>
        public DataChange(string tag, TypeOfChange? type, int? affectedcode = null) : this(type ?? TypeOfChange.Unknown, affectedcode ?? 0, null, tag)
        {
        }

        /// <summary>
        /// 批次新增多筆資料使用 -修改狀態
        /// </summary>
        /// <param name="numofrecords"></param>
        public void SetMultipleRowsInserted(int numofrecords)
        {
            Object.SetMultipleRowsAffected(TypeOfChange.Insert, numofrecords);
        }

        /// <summary>
        /// 批次修改多筆資料使用 -修改狀態
        /// </summary>
        /// <param name="numofrecords"></param>
        public void SetMultipleRowsUpdated(int numofrecords)
        {
            Object.SetMultipleRowsAffected(TypeOfChange.Update, numofrecords);
        }

        /// <summary>
        /// 批次刪除多筆資料使用 -修改狀態
        /// </summary>
        /// <param name="numofrecords"></param>
        public void SetMultipleRowsDeleted(int numofrecords)
        {
            Object.SetMultipleRowsAffected(TypeOfChange.Delete, numofrecords);
        }

        /// <summary>
        /// 修改影響筆數 -修改狀態
        /// </summary>
        /// <param name="type"></param>
        /// <param name="numofrecords"></param>
        private void SetMultipleRowsAffected(TypeOfChange type, int numofrecords)
        {
            Object.SetMultipleRowsAffected(type, numofrecords);
        }

        /// <summary>
        /// 標籤
        /// </summary>
        /// <param name="tag"></param>
        internal void ApplyTag(string tag) => Object.ApplyTag(tag, ';');

        /// <summary>
        /// 執行型態
        /// </summary>
        /// <value></value>
        public TypeOfChange ExecutionType
        {
            set => Object.ExecutionType = value;
            get => Object.ExecutionType;
        }

        /// <summary>
        /// 影響代碼
        /// </summary>
        /// <value></value>
        public int AffectedCode
        {
            get => Object.AffectedCode;
            set => Object.AffectedCode = value;
        }

        /// <summary>
        /// 影響數量
        /// </summary>
        /// <value></value>
        public int NumberOfAffected
        {
            get => Object.NumberOfAffected;
            set => Object.NumberOfAffected = value;
        }

        /// <summary>
        /// 欄位正式名稱
        /// </summary>
        /// <value></value>
        public ORMField[] ORMFields
        {
            get => Object.ORMFields;
        }

        /// <summary>
        /// tag 名稱
        /// </summary>
        /// <value></value>
        public string Tag
        {
            get => Object.Tag;
        }

        /// <summary>
        /// 確認是否沒有任何改變，只用在 TypeOfChange = DBNoChange 且 AffectedCode is 0
        /// </summary>
        /// <value></value>
        public bool DBNoChangeZeroAffected
        {
            get => Object.DBNoChangeZeroAffected;
        }

        /// <summary>
        /// 訊息
        /// </summary>
        /// <value></value>
        public new string Message
        {
            get => Object.Message;
        }

    }

    /// <summary>
    /// 資料庫取資料回傳
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataChange<T> : DataChange
    {
        /// <summary>
        /// 物件
        /// </summary>
        /// <value></value>
        public T Object { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        /// <returns></returns>
        public string Describe()
        {
            // Reads the change's message, not the base Result message.
            return base.Message;
        }
    }

}
