// Stand-in for DevExpress's criteria language (DevExpress.Data.Filtering): the operators of a
// filter, and the text forms of their operands: [Title] and 'x'.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperatorType OperatorType { get; }
        public List<CriteriaOperator> Operands { get; }

        public GroupOperator(GroupOperatorType operatorType, params CriteriaOperator[] operands)
        {
            OperatorType = operatorType;
            Operands = operands.ToList();
        }
    }

    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual
    }

    public class BinaryOperator : CriteriaOperator
    {
        public CriteriaOperator LeftOperand { get; }
        public CriteriaOperator RightOperand { get; }
        public BinaryOperatorType OperatorType { get; }

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType operatorType)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = operatorType;
        }

        public BinaryOperator(string propertyName, object value, BinaryOperatorType operatorType = BinaryOperatorType.Equal)
            : this(new OperandProperty(propertyName), new OperandValue(value), operatorType)
        {
        }
    }

    public enum FunctionOperatorType
    {
        Custom,
        Contains,
        StartsWith,
        EndsWith,
        IsNullOrEmpty
    }

    /// <summary>
    /// A function of its operands; a Custom function's first operand is its name.
    /// </summary>
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperatorType OperatorType { get; }
        public List<CriteriaOperator> Operands { get; }

        public FunctionOperator(FunctionOperatorType operatorType, params CriteriaOperator[] operands)
        {
            OperatorType = operatorType;
            Operands = operands.ToList();
        }
    }

    public class OperandProperty : CriteriaOperator
    {
        public string PropertyName { get; }

        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public override string ToString()
        {
            return "[" + PropertyName + "]";
        }
    }

    public class OperandValue : CriteriaOperator
    {
        public object Value { get; }

        public OperandValue(object value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value is string text ? "'" + text.Replace("'", "''") + "'" : Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
