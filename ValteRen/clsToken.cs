/*
 * Defines a token holder: the categories a tokenizer can give a piece of text, and the literal
 * keywords and symbols it compares against. All keywords are lower-case, and "iif" is Access's
 * inline conditional.
 */
namespace ValteRen
{
    public class clsToken
    {
        /// <summary>
        /// Numbers are split into sign, whole part, decimal point and decimal digits, each with its
        /// own category.
        /// </summary>
        public enum TokenType
        {
            atom,
            bracket,
            functor,
            logic,
            logicKeyword,
            numberDecimal,
            numberDecimalPoint,
            numberSign,
            numberWhole,
            punctuation,
            query,
            queryKeyword,
            statement,
            statementKeyword,
            stringQuote,
            stringValue,
            term
        }

        public const string BRACKET_OPEN = "(";
        public const string BRACKET_CLOSE = ")";
        public const string LOGIC_AND = "and";
        public const string LOGIC_OR = "or";
        public const string LOGIC_NOT = "not";
        public const string LOGIC_IF = "if";
        public const string STATEMENT_CASE = "case";
        public const string STATEMENT_CASE_WHEN = "when";
        public const string STATEMENT_IF_THEN_ELSE_ACCESS = "iif";
        public const string STATEMENT_THEN = "then";
        public const string STATEMENT_ELSE = "else";
        public const string STATEMENT_END = "end";

        public const string STATEMENT_SEMICOLON = ";";

        /// <summary>
        /// Holds only the token's text; no category is stored with it.
        /// </summary>
        public string token;
    }
}
