using System;
using System.IO;

namespace PrettyPrinter.Example {
	/// <summary>
	/// Reads an SQL text from the file named by the first argument, or from standard input when
	/// there is none, and prints PrettyPrinter.prettify of it.
	/// </summary>
	public class Program {
		public static int Main(string[] args) {
			string query = (args.Length > 0) ? File.ReadAllText(args[0]) : Console.In.ReadToEnd();
			Console.WriteLine(PrettyPrinter.prettify(query));
			return 0;
		}
	}
}
