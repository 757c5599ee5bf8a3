/*
 * Reads one row of MySQL INFORMATION_SCHEMA.PARAMETERS as a view, giving a routine parameter's
 * name, data type, mode and optional maximum length. RoutineSchema loads these rows and uses
 * IsInput to decide which parameters take caller arguments.
 */
using tornevo.Core.Connectivity;
using System.Data.Common;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "", TableType = TableTypeEnum.View, TableNameMySql ="INFORMATION_SCHEMA.PARAMETERS")]
    public class RoutineParameter : ORMObject, IDescription
    {
        public RoutineParameter() : base()
        {
            Code = -1;
        }
        public RoutineParameter(Dict row) : base(row)
        {

        }
        [ModelAttributes(Field = "PARAMETER_NAME")]
        public string ParameterName { get; set; }
        [ModelAttributes(Field = "DATA_TYPE")]
        public string DataType { get; set; }
        [ModelAttributes(Field = "PARAMETER_MODE")]
        public ParameterModeEnum ParameterMode { get; set; }
        [ModelAttributes(Field = "CHARACTER_MAXIMUM_LENGTH")]
        public int? CharacterMaximumLength { get; set; }
        /// <summary>
        /// An int parameter gives "IN p_id int", while a varchar with length 50 gives "IN p_name
        /// varchar(50)".
        /// </summary>
        public string Description { get => $"{ParameterMode} {ParameterName} {DataType}" + (CharacterMaximumLength.HasValue ? $"({CharacterMaximumLength})" : ""); }

        /// <summary>
        /// IN and INOUT count as inputs; OUT does not.
        /// </summary>
        public bool IsInput =>
            ParameterModeEnum.IN == ParameterMode || ParameterModeEnum.INOUT == ParameterMode;

    }
}
