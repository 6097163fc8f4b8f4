using DevExpress.Data.Filtering;
using ResearchMaster.Extensions;
using Xunit;

namespace ResearchMaster.Tests
{
    public class FilterTests
    {
        [Fact]
        public void TokensComeFromTheConditionsOfOneGroup()
        {
            // The group holds three kinds of condition, and each gives one token. They are a
            // binary operator with the property on the left, Contains with property then value,
            // and a Custom function whose first operand is its name, followed by property and
            // value.
            var filter = new GroupOperator(GroupOperatorType.And,
                new BinaryOperator("Year", 2020, BinaryOperatorType.Greater),
                new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Title"), new OperandValue("deep")),
                new FunctionOperator(FunctionOperatorType.Custom, new OperandValue("Like"), new OperandProperty("Venue"), new OperandValue("ACL")));

            var tokens = filter.ExtractTokens();

            Assert.Equal(3, tokens.Count);
            // Values come back as text, so the integer 2020 reads "2020".
            Assert.Equal("2020", tokens["Year"]);
            Assert.Equal("deep", tokens["Title"]);
            Assert.Equal("ACL", tokens["Venue"]);
        }

        [Fact]
        public void OtherShapesGiveNoTokens()
        {
            // None of these four give a token: a group nested inside another group, a value
            // compared to a property in reverse order, a null criteria, and a function with no
            // value operand.
            var nested = new GroupOperator(GroupOperatorType.Or, new GroupOperator(GroupOperatorType.And, new BinaryOperator("Year", 2020)));
            var reversed = new BinaryOperator(new OperandValue(2020), new OperandProperty("Year"), BinaryOperatorType.Equal);

            Assert.Empty(nested.ExtractTokens());
            Assert.Empty(reversed.ExtractTokens());
            Assert.Empty(((CriteriaOperator)null).ExtractTokens());
            Assert.Empty(new FunctionOperator(FunctionOperatorType.IsNullOrEmpty, new OperandProperty("Title")).ExtractTokens());
            // A lone binary operator with no group around it still gives its token.
            Assert.Equal("2020", new BinaryOperator("Year", 2020).ExtractTokens()["Year"]);
        }

        [Fact]
        public void ARepeatedPropertyKeepsTheLastValue()
        {
            // Tokens are keyed by property, so a later condition overwrites an earlier one
            // whatever its operator. Year ends as 2010 and Title as deep.
            var filter = new GroupOperator(GroupOperatorType.And,
                new BinaryOperator("Year", 2000, BinaryOperatorType.Greater),
                new BinaryOperator("Year", 2010, BinaryOperatorType.Less),
                new BinaryOperator("Title", "graph"),
                new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Title"), new OperandValue("deep")));

            var tokens = filter.ExtractTokens();

            Assert.Equal(2, tokens.Count);
            Assert.Equal("2010", tokens["Year"]);
            Assert.Equal("deep", tokens["Title"]);
        }
    }
}
