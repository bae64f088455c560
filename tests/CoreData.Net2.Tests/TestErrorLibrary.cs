/*
 * Exercises Error, ErrorSupport and CDException by recording named checks on a TestSupport object.
 * It runs in one fixed order because CDException keeps its errors in a single static list that
 * every instance shares, so each group of checks clears that list before the next one starts.
 * Error parameter formatting is tested first, then ErrorSupport numbering, then level comparisons,
 * then exception lookup. The last group throws from TestErrorLibrary2 to see what each catch
 * pattern leaves in the shared list.
 */
using System;
using System.Collections;
using CoreData.Net2;

namespace CoreData.Net2
{
	public class TestErrorLibrary
	{
		public TestErrorLibrary()
		{
		}

		/// <summary>
		/// Each check is added in turn, and the filled TestSupport is returned at the end.
		/// </summary>
		public TestSupport test()
		{
			//create test support
			TestSupport support = new TestSupport(this.GetType().FullName);

			//create new error
			String strErrorText = "This is a {0} test of the {1} Error class.";
			Error error = new Error("dummyClass",123,strErrorText
				,"big");

			//test error parameter access functions
			support.addResult(new TestResult("errorClass",
				"dummyClass",error.Class));

			support.addResult(new TestResult("errorNumber",
				"123",error.errorNumber.ToString()));

			support.addResult(new TestResult("errorText",
				strErrorText,error.errorText));

			// With no parameters set, the formatting loop runs zero times, so the text comes back
			// unchanged, placeholders included.
			support.addResult(new TestResult("errorTextFormat",
				strErrorText,error.errorTextFormat));

			support.addResult(new TestResult("errorType",
				"big",error.errorType));

			support.addResult(new TestResult("errorLevel",
				Error.errorLevelEnum.LevelUnassigned.ToString()
				,error.errorLevel.ToString()));

			//test error functions
			error[0] = "big";
			// Only index 0 is set, so only {0} is replaced and {1} stays in the text.
			support.addResult(new TestResult("errorTextFormat2",
				"This is a big test of the {1} Error class.",
				error.errorTextFormat));

			error[0] = "bigger";
			error[1] = "smokin";
			support.addResult(new TestResult("errorTextFormat3",
				"This is a bigger test of the smokin Error class.",
				error.errorTextFormat));

			// The text has no {2} placeholder, so "junk" is appended in the missed parameters
			// suffix instead.
			error[2] = "junk";
			support.addResult(new TestResult("errorTextFormat4",
				"This is a bigger test of the smokin Error class. (missed parameters: junk)",
				error.errorTextFormat));

			String[] arrErrorParameter = {"one","two"};
			// setErrorParameters clears the list before refilling it, so "junk" from index 2 is
			// dropped.
			error.setErrorParameters(arrErrorParameter);
			support.addResult(new TestResult("errorTextFormat5",
				"This is a one test of the two Error class.",
				error.errorTextFormat));

			//test error support functions
			//create error support object
			ErrorSupport errorSupport = new ErrorSupport("demo",
				ErrorBase.BaseTesting);

			support.addResult(new TestResult("errorSupportClass",
				"demo",errorSupport.Class));

			// The offset goes from 0 to 1, giving 1150 + 1 = 1151.
			support.addResult(new TestResult("errorSupportNumber",
				"1151",errorSupport.nextErrorNumber().ToString()));

			support.addResult(new TestResult("errorSupportBase",
				"1150",errorSupport.errorBase.ToString()));

			//add an error
			errorSupport.addError(error);

			support.addResult(new TestResult("errorSupportClass2",
				"demo",error.Class));

			// addError calls nextErrorNumber again, so the offset becomes 2 and the number is 1150
			// + 2 = 1152; it also overwrites Class with "demo".
			support.addResult(new TestResult("errorSupportBase",
				"1152",error.errorNumber.ToString()));

			//create 2nd error
			Error error2 = new Error("hello",999,
				"error in the making","stupid");

			errorSupport.addError(error2);

			//get error list
			ArrayList arrList = errorSupport.listError;
			support.addResult(new TestResult("errorSupportSize",
				"2",arrList.Count.ToString()));

			Error error3 = (Error)arrList[0];
			// arrList[0] is the first error, whose parameters are still {"one","two"}.
			support.addResult(new TestResult("errorSupportError",
				"two",error3[1]));

			error3 = (Error)arrList[1];
			support.addResult(new TestResult("errorSupportError2",
				"error in the making",error3.errorText));

			//test error levels
			Error.errorLevelEnum  errorLevel1,errorLevel2;
			errorLevel1 = Error.errorLevelEnum.LevelUnassigned;
			errorLevel2 = Error.errorLevelEnum.LevelUnassigned;
			// Both levels are LevelUnassigned (0), so each comparison in this group that allows
			// equality holds.
			support.addResult(
				new TestResult("errorLevelLevel",
				errorLevel1 == Error.errorLevelEnum.LevelUnassigned));

			support.addResult(
				new TestResult("errorLevelLess",
				(errorLevel2 >= errorLevel1)));

			support.addResult(
				new TestResult("errorLevelGreater",
				(errorLevel2 <= errorLevel1)));

			support.addResult(
				new TestResult("errorLevelEqual",
				errorLevel2 == errorLevel1));

			support.addResult(
				new TestResult("errorLevelNotEqual",
				errorLevel2 == errorLevel1));

			support.addResult(
				new TestResult("errorLevelEqual2",
				errorLevel2.Equals(errorLevel1)));

			errorLevel2 = Error.errorLevelEnum.LevelLow;
			support.addResult(
				new TestResult("errorLevelLevel2",
				errorLevel2 == Error.errorLevelEnum.LevelLow));

			// LevelLow is 1 and LevelUnassigned is 0, so the strict comparison holds.
			support.addResult(
				new TestResult("errorLevelLess2",
				(errorLevel1 < errorLevel2)));

			support.addResult(
				new TestResult("errorLevelGreater2",
				(errorLevel1 <= errorLevel2)));

			support.addResult(
				new TestResult("errorLevelEqual3",
				!(errorLevel1 == errorLevel2)));

			support.addResult(
				new TestResult("errorLevelNotEqual2",
				!(errorLevel1 == errorLevel2)));

			support.addResult(
				new TestResult("errorLevelEqual4",
				!errorLevel1.Equals(errorLevel2)));

			//test exception support
			CDException exception = new CDException();
			Error eException = new Error("classy",456,"hello world",
				"Goofy");

			//add an error
			exception.addError(eException);

			//make sure we get the first error
			support.addResult(new TestResult("exceptionError",
				"classy",exception.error.Class));

			//add a 2nd error
			Error eException2 = new Error("classless",987,
				"goodbye world","Minnie");
			// addError appends to the shared static list, so this error lands at index 1.
			exception.addError(eException2);

			//make sure that we now have 2 errors in the list
			support.addResult(new TestResult("exceptionAddError",
				"classless",exception[1].Class));

			//substitute an error
			Error eException3 = new Error("baseless",876,
				"worldly","Akira");
			// Index 0 already exists, so the setter replaces it without padding.
			exception[0] = eException3;

			//retrieve the new element
			support.addResult(new TestResult("exceptionThis",
				"Akira",exception[0].errorType));

			// findError lowercases both sides, so "minnie" matches the type "Minnie".
			support.addResult(new TestResult("exceptionFind",
				"goodbye world",exception.findError(
				"minnie").errorText));

			//look for an error that doesn't exist
			try
			{
				// No type matches, so findError throws a new CDException built from ErrorNotFound
				// with "MICKEY" as parameter 0.
				support.addResult(new TestResult("exceptionFind2",
					"goodbye world",exception.findError(
					"MICKEY").errorText));
			}
			catch(CDException exception2)
			{
				support.addResult(new TestResult("exceptionFind2",true));

				// That constructor appended ErrorNotFound to the same shared list, making it the
				// third entry, so lastError returns it; errorText is the raw text without
				// substitution.
				support.addResult(new TestResult("exceptionThrow",
					"could not find the error type {0} in the list of errors",
					exception2.lastError.errorText));
			}

			//set errorLevels for finding the most appropriate exception
			exception[0].errorLevel = Error.errorLevelEnum.LevelMedium;
			// findMostAppropriate keeps only levels strictly above the best so far: 75 beats 50,
			// and ErrorNotFound at 0 is skipped, so eException2 wins.
			exception[1].errorLevel = Error.errorLevelEnum.LevelMediumHigh;
			support.addResult(new TestResult("exceptionFind3",
				"goodbye world",exception.findMostAppropriate().errorText));

			// Without clearing, the next exception's index 0 would still be eException3.
			exception.clearException();

			//test exceptions with a single error
			CDException exception3 = new CDException(eException);
			support.addResult(new TestResult("exceptionError2",
				"classy",exception3.error.Class));

			//clear list
			exception3.clearException();

			//test exceptions with a error, and one string parameter
			CDException exception4 = new CDException(eException,"aaa");
			// The one-string constructor sets parameter 0 on eException before adding it.
			support.addResult(new TestResult("exceptionErrorParam",
				"aaa",exception4.error[0]));

			//test exceptions with a error, and 2 string parameters
			String[] arrExceptionErrorParam = {"zzz","yyy"};

			//clear list
			exception4.clearException();

			// The array constructor replaces the earlier "aaa" with "zzz" and "yyy".
			CDException exception5 = new CDException(eException,arrExceptionErrorParam);
			support.addResult(new TestResult("exceptionErrorParam2",
				"yyy",exception5.error[1]));

			//clear list
			exception5.clearException();

			//test exception propagation
			//first pattern
			TestErrorLibrary2 errorLibrary = new TestErrorLibrary2();
			try
			{
				// func1(1) always throws, so the "a" result is never added and only the catch
				// records a check.
				support.addResult(new TestResult("exceptionClass1a",
					errorLibrary.func1(1) == 2));
			}
			catch(CDException exception6)
			{
				support.addResult(new TestResult("exceptionClass1b",
					"first class",exception6.error.Class));

				exception6.clearException();
			}

			//2nd pattern
			try
			{
				// func2 clears the shared list before throwing, so only "second class" remains at
				// index 0.
				support.addResult(new TestResult("exceptionClass2a",
					errorLibrary.func2(1) == 2));
			}
			catch(CDException exception6)
			{
				support.addResult(new TestResult("exceptionClass2b",
					"second class",exception6.error.Class));

				exception6.clearException();
			}

			//3rd pattern
			try
			{
				// func3 does not clear the list, so func1's error stays at index 0 and func3's
				// error follows at index 1.
				support.addResult(new TestResult("exceptionClass3a",
					errorLibrary.func3(1) == 2));
			}
			catch(CDException exception6)
			{
				support.addResult(new TestResult("exceptionClass3b",
					"first class",exception6.error.Class));

				support.addResult(new TestResult("exceptionClass3c",
					"third class",exception6[1].Class));

				exception6.clearException();
			}

			return(support);
	}
	}

	/// <summary>
	/// Each method throws when its parameter is 1 and otherwise returns the parameter plus one.
	/// </summary>
	class TestErrorLibrary2
	{
		public int func1(int param)
		{
			if(param == 1)
			{
				throw new CDException(new Error("first class",999,"func1 exception"));
			}

			return(param + 1);
		}
		
		public int func2(int param)
		{
			try
			{
				// When func1 throws, WriteLine and the return are skipped and control goes to the
				// catch.
				Console.WriteLine("number: {0}\n", func1(param));

				return(param + 1);
			}
			catch(CDException exception)
			{
				// Clearing here removes func1's error from the shared list before the new
				// exception adds its own.
				exception.clearException();
				
				throw new CDException(new Error("second class",1000,"func2 exception"));
			}
		}

		public int func3(int param)
		{
			try
			{
				Console.WriteLine("number: {0}\n", func1(param));

				return(param + 1);
			}
			catch(CDException)
			{
				throw new CDException(new Error("third class",1001,"func3 exception"));
			}
		}
	}
}
