using DevExpress.Data.Filtering;
using System.Collections.Generic;

namespace ResearchMaster.Extensions
{
    public static class CriteriaExtensions
    {
        /// <summary>
        /// Flattens a filter into name/value pairs. Only a single condition or the direct operands
        /// of one And/Or group are read. Nested groups, Not and other group types give an empty
        /// dictionary.
        /// </summary>
        public static Dictionary<string, object> ExtractTokens(this CriteriaOperator? op)
        {
            var tokens = new Dictionary<string, object>();

            if (op is not GroupOperator group)
            {
                ExtractOne(tokens, op);
            }
            else if (group.OperatorType == GroupOperatorType.Or || group.OperatorType == GroupOperatorType.And)
            {
                foreach (var operand in group.Operands)
                {
                    ExtractOne(tokens, operand);
                }
            }

            return tokens;
        }

        private static void ExtractOne(Dictionary<string, object> list, CriteriaOperator op)
        {
            if (op is not BinaryOperator opBinary)
            {
                #region Process Functional Operator
                if (op is not FunctionOperator opFunc)
                {
                    return;
                }

                ExtractFunctional(list, opFunc);
                #endregion
            }
            else
            {
                ExtractBinary(list, opBinary);
            }
        }

        private static void ExtractBinary(Dictionary<string, object> list, BinaryOperator? opBinary)
        {
            // Only "property op constant" is taken, e.g. [Year] = 2020 gives Year -> "2020". The
            // operator is dropped, so > and = give the same pair.
            if (opBinary is not BinaryOperator || opBinary.LeftOperand is not OperandProperty prop || opBinary.RightOperand is not OperandValue val)
            {
                return;
            }

            // A repeated property name keeps the last value, e.g. [Year] > 2000 And [Year] < 2010
            // gives Year -> "2010". A null value gives a null token.
            list[prop.PropertyName] = val.Value?.ToString();
        }

        private static void ExtractFunctional(Dictionary<string, object> list, FunctionOperator? opFunc)
        {
            if (opFunc is not FunctionOperator || opFunc.Operands.Count < 2)
            {
                return;
            }

            // With three operands the first is skipped and property and value are read from
            // positions 1 and 2. Otherwise they are positions 0 and 1, e.g. Contains([Title], 'x')
            // gives Title -> "x". A function of one operand, e.g. IsNullOrEmpty([Title]), gives none.
            OperandProperty prop = new OperandProperty((opFunc.Operands.Count == 3) ? opFunc.Operands[1].ToString() : opFunc.Operands[0].ToString());
            OperandValue val = new OperandValue((opFunc.Operands.Count == 3) ? opFunc.Operands[2].ToString()! : opFunc.Operands[1].ToString()!);
            // Brackets and quotes are removed from the text form of the operands. As above, a
            // repeated property name keeps the last value.
            list[prop.PropertyName.Trim('[', ']')] = val.Value.ToString().Trim('\'');
        }
    }
}
