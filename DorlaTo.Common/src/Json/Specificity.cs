/*
 * Shows how an overload is chosen at run time through dynamic.
 */
using System;
using System.Collections.Generic;


namespace DorlaTo.Common.Json
{
	public class Specificity {

		public static void printDynamic(dynamic obj) {
			// Because obj is dynamic, the overload is picked at run time: a List<int> prints each
			// item, and anything else prints the fallback message.
			print(obj);
		}

		static protected void print(System.Collections.Generic.List<int> list) {
			foreach(int i in list)
				Console.WriteLine(i);
		}

		static protected void print(dynamic obj) {
			Console.WriteLine("I do not know how to print you");
		}

	}
}
