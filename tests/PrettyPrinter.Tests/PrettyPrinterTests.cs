using System;
using System.Collections;
using System.Windows.Forms;
using NUnit.Framework;

namespace PrettyPrinter.Tests {
	/// <summary>
	/// Tests of PrettyPrinter.prettify and the tokenizer rules it rests on. Derives from PrettyPrinter
	/// only to reach its protected tokenize.
	/// </summary>
	[TestFixture]
	public class PrettyPrinterTests : PrettyPrinter {

		[Test]
		public void Prettify_IndentsQuery() {
			string pretty = prettify("select a, b from t where c = 1 and d <> 2 order by a");
			Assert.AreEqual("select \n\ta,\n\tb \nfrom \n\tt \nwhere \n\tc = 1 and\n\td <> 2 \norder by\n\ta ", pretty);
		}

		[Test]
		public void Prettify_NewLineKeywordsStartLinesInAnyCase() {
			string pretty = prettify("SELECT x FROM t UNION Select y From u");
			Assert.AreEqual("SELECT \n\tx \nFROM \n\tt \nUNION \nSelect \n\ty \nFrom \n\tu ", pretty);
		}

		[Test]
		public void Prettify_NestedBracketsIndentOneTabPerLevel() {
			string query = "select * from t where id in (select id from u where z in (select z from v))";
			string expected = "select \n\t* \nfrom \n\tt \nwhere \n\tid in ( \n\tselect \n\t\tid \n\tfrom \n\t\tu \n" +
				"\twhere \n\t\tz in ( \n\t\tselect \n\t\t\tz \n\t\tfrom \n\t\t\tv \n\t\t) \n\t) ";
			Assert.AreEqual(expected, prettify(query));
			// The indent is static state; a second run starts again from no indent.
			Assert.AreEqual(expected, prettify(query));
			// A short bracket without a subquery stays on its line.
			Assert.AreEqual("select \n\tnvl(a, 0) \nfrom \n\tt ", prettify("select nvl(a, 0) from t"));
		}

		[Test]
		public void Prettify_KeepsQuotedTextAsItIs() {
			string pretty = prettify("select 'it''s, (x) from  where' as \"Odd  name, (y)\" from t");
			StringAssert.Contains("'it''s, (x) from  where' ", pretty);
			StringAssert.Contains("\"Odd  name, (y)\" ", pretty);
			StringAssert.StartsWith("select \n\t'it''s", pretty);
			StringAssert.EndsWith("\nfrom \n\tt ", pretty);
		}

		[Test]
		public void Tokenize_UnclosedCommentAndEmptyBracketDoNotThrow() {
			// A block comment that never closes cannot be tokenized, like an unclosed quote.
			Assert.IsNull(tokenize("select a from t /* no end"));
			// Brackets holding only a space stay one token.
			Assert.AreEqual("select \n\tnow ( ) \nfrom \n\tdual ", prettify("select now ( ) from dual"));
		}

		[Test, Timeout(60000)]
		public void Prettify_TextItCannotTokenize_GivesEmpty() {
			// Unclosed quote, unbalanced bracket, and a nested query ending in a comma.
			string[] bad = { "select 'abc from t", "select (a from t", "select a from t where b in (select a, b,)" };
			foreach(string query in bad) {
				Assert.IsNull(tokenize(query), query);
			}

			// prettify reports the failure in a MessageBox; without a display that cannot show at all,
			// so the rest runs only under a display (xvfb-run), closing the box as soon as it is idle.
			if(Environment.GetEnvironmentVariable("DISPLAY") == null) {
				return;
			}
			int shown = 0;
			EventHandler closeBox = (sender, e) => {
				foreach(Form form in Application.OpenForms) {
					shown++;
					form.Close();
					break;
				}
			};
			Application.Idle += closeBox;
			try {
				foreach(string query in bad) {
					Assert.AreEqual(string.Empty, prettify(query), query);
				}
			} finally {
				Application.Idle -= closeBox;
			}
			Assert.AreEqual(bad.Length, shown);
		}
	}
}
