/*
 * Defines result types that carry an object together with a list of items (errors, warnings,
 * exceptions). They also combine the items of nested calls into one outcome. Result<T> holds the
 * object, which Content also exposes, and offers factory methods for success and failure. Its
 * merge helpers copy another result's items only when that result is not Finished, and To<K>
 * rebuilds a result under another object type. Result<TObject,TErrorEnum> adds items tagged with
 * an enum value. ResultPair, ResultList, ExecResult and ResultDialog extend the base Result with a
 * second object, child results, async timing or a prompt outcome.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Data.Common;
using static tornevo.Core.API.Result;
using Spectre.Console;
using System.Xml.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API {
    [Serializable]
    public class Result<TObject,TErrorEnum> : Result<TObject> where TErrorEnum : struct, Enum {

        public Result() { }

        public Result(TObject obj) : base(obj) { }

        /// <summary>
        /// The arguments are passed to AddExceptionEnum in a different order (exception, enum
        /// value, visibility, message), and the item it creates is returned to the caller.
        /// </summary>
        public ResultRequestExceptionItem AddException(TErrorEnum value, System.Exception exc, string message = null,
            MessageVisibility visibility = MessageVisibility.User)
        {
            var item = AddExceptionEnum(exc,value,visibility,message);
            return item;
        }

        public ResultItem<TErrorEnum> AddError(string message,TErrorEnum item,string message2=null,
            string field=null, string tag=null,int origin=0,string code=null,string source=null,
            MessageVisibility visibility = MessageVisibility.User) {
            // The item takes this result's LogStrategy and always has kind Error. It only becomes
            // part of this result through the AddItem call that follows.
            var errItem = ResultItem.CreateItemEnum(item,this.LogStrategy, message,
                ResultItemKindEnum.Error, message2, visibility, tag,field,origin, code, source);
            this.AddItem(errItem);
            return errItem;
        }

    }

    public class ResultPair<T,K> : Result, IResultObject
    {

        public T Object { get; set; }

        public K Object2 { get; set; }

        public object GetObject()
        {
            return this.Object;
        }

        public override string ToString()
        {
            // Only Object is printed; Object2 does not appear in the text.
            return $"{base.ToString()} \nObject: {(this.Object != null ? Object.ToString() : "-")}";
        }

        /// <summary>
        /// The other result's items are copied only when it is not Finished. The other result is
        /// returned unchanged, so the caller can go on using its typed object.
        /// </summary>
        public Result<F> CheckAndMerge<F>(Result<F> other) {
            if (!other.Finished) {
                this.MergeItems(other);
            }
            return other;
        }
    }


    public class ExecResult : Result {
        public ExecTimingEnum ExecutionTiming { get; set; }

        public AsynchronousStatus AsynchronousStatus { get; set; }

        public ExecResult() {
            
        }

        /// <summary>
        /// Async call was Initiated (if Execution === Asynchronous)
        /// </summary>
        public void AsyncInitiated() {
            // Both properties are set together, so Initiated status always comes with Asynchronous
            // timing.
            ExecutionTiming = ExecTimingEnum.Asynchronous;
            AsynchronousStatus = AsynchronousStatus.Initiated;
        }
    }


    public class ResultList<T> : Result where T : Result
    {

        public ResultList()
        {
            Results = new List<T>();
        }

        public List<T> Results { get; }

        /// <summary>
        /// Returns the added result typed as the base Result, so a caller can inspect it right
        /// after adding it.
        /// </summary>
        public Result Add(T obj)
        {
            Results.Add(obj);
            return obj;
        }

        /// <summary>
        /// If the Results items is of <typeparam name="K"></typeparam> then Cast
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <param name="oneresult"></param>
        /// <returns></returns>
        public Result<K> TryCast<K>(T oneresult)
        {
            // Uses 'as', so the method returns null rather than throwing when the item is not a
            // Result<K>.
            var aresult = (oneresult as Result<K>);
            return aresult;
        }
    }//RESULT-LIST

    //DIALOG
    public class ResultDialog<T> : Result<T>
    {
        public PromptResult DialogResult { get; set; }
    }


    //T-O-B-J-E-C-T
    [Serializable]
    public class Result<T> : Result, IResultObject, IResult<T> {
        /// <summary>
        /// Produces a result with no error items; a warning is added only when one is given.
        /// </summary>
        public static Result<T> AsSuccess(string warning = null) {
            Result<T> result = new Result<T>();
            if(warning!=null) result.AddWarning(warning);
            return result;
        }
        public static Result<T> AsFailure(Exception exc,string message) {
            Result<T> result = new Result<T>();
            // The exception item is added with Internal visibility, and the given message becomes
            // its message.
            result.AddException(message,exc,MessageVisibility.Internal);
            return result;
        }
        public static Result<T> AsFailure(string error, string warning = null) {
            // Goes through the string constructor, which adds no error when the text is null or
            // empty. So AsFailure(null) returns a result with no error item.
            Result<T> result = new Result<T>(error);
            if(warning != null) result.AddWarning(warning);
            return result;
        }
        public Exception ToException() {
            return new ResultException(this);
        }

        /// <summary>
        /// Content is only an alias that reads and writes Object, so an override of Object also
        /// changes what Content returns.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Optional)]
        [ModelAttributesAPI(null)] //attr optional
        [Common("Response Content","Περιεχόμενο Απάντησης")]
        public virtual T Content { get => Object; set => Object = value; }


        //-API-
        public virtual T Object { get; set; }

        public IList<DataChange> DataChanges { get; set; }


        public object GetObject()
        {
            return this.Object;
        }
      
        public Result(LogStrategies? logStrategies=null) : base(logStrategies)
        {
        }

        public Result()
        {
        }        

        /// <summary>
        /// A null or empty error string leaves the result with no items.
        /// </summary>
        public Result(string error)  : this() {
            if(!string.IsNullOrEmpty(error)) {
                AddError(error);
            }
        }           

        public Result(T obj) : this()
        {
            Object = obj;
        }     
  
        /// <summary>
        /// The item is put straight into Items rather than going through AddItem.
        /// </summary>
        public Result(ResultItem ri) : this() {
            Items.Add(ri);
        }

        /// <summary>
        /// Allows tuple-style unpacking, for example var (r, obj) = result, which gives this result
        /// and its object.
        /// </summary>
        public void Deconstruct(out Result result, out T obj)
        {
            result = this;
            obj = this.Object;
        }        
        
        //-----
        public Result<T> ExecuteMerge(Func<Result<T>> func)
        {
            // The handler runs func against this result, and this instance is returned whatever
            // the outcome.
            ResultExceptionHandler.Run<T>(nameof(ExecuteMerge),this, func);            
            return this;
        }
        public Result<T> ExecuteMerge(Func<T> func)
        {
            ResultExceptionHandler.Run<T>(nameof(ExecuteMerge),this, func);
            return this;
        }

        public override string ToString()
        {
            return $"{base.ToString()} \nObject: {(this.Object != null ? Object.ToString() : "-")}";
        }

        //MISC-FUNCS

        public Result CheckAndMerge(Result other) { 
            // The result passed in is returned, not this one; its items are copied into this
            // result only when it is not Finished.
            if (!other.Finished) {
                this.MergeItems(other);
            }
            return other;
        }

        public virtual Result<F> CheckAndMerge<F>(Result<F> other)
        {
            if (!other.Finished)
            {
                this.MergeItems(other);                
            }
            return other;
        }

        /// <summary>
        /// The same result with the object seen as K: the items are copied, and the object is kept
        /// when it is a K (else an error is added).
        /// </summary>
        public virtual Result<K> To<K>() {
            // Items are always copied. For example, a Result<object> holding "abc" converted with
            // To<int>() gets the error "String is not a Int32." and keeps Object at default. A
            // null object adds no error.
            var r = new Result<K>();
            r.MergeItems(this);
            if (this.Object is K k)
                r.Object = k;
            else if (this.Object != null)
                r.AddError($"{this.Object.GetType().Name} is not a {typeof(K).Name}.");
            return r;
        }

        public virtual Result<K> MergeAndReturnOther<K>(Result<K> other) {
            if(!other.Finished) {
                this.MergeItems(other);
            }
            return other;
        }

        /// <summary>
        /// If the other result is not Finished, only its items are merged. If it is Finished and
        /// replace_obj_ifnot_empty is false, its object is always copied, even when null. With the
        /// flag true, the object is copied only when it is not null.
        /// </summary>
        public virtual Result<T> MergeItemsOrObject(Result<T> other, bool replace_obj_ifnot_empty=false) {
            if(!other.Finished) {
                this.MergeItems(other);
            }else if(!replace_obj_ifnot_empty || other.Object != null) {
                this.Object = other.Object;
            }
            return other;
        }

        /// <summary>
        /// Adds the missing-object error whenever Object is null, whatever the Finished state.
        /// </summary>
        public Result<T> HasValue() {
            if(Object == null) {
                this.AddError($"Missing object ({typeof(T).Name}).");
            }
            return this;
        }
        public virtual Result<T> CheckValue() {
            // Unlike HasValue, the error is added only when the result is Finished and yet holds
            // no object.
            if (this.Finished && Object == null) this.AddError($"Missing object ({typeof(T).Name}).");
            return this;
        }
    }
}
