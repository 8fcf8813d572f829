/*
 * Reads arguments as key and value pairs, stripping every '-' from each key and taking the next
 * argument as its value.
 */
using System;
using System.Collections.Specialized;

namespace JalraZo.ProgramOption
{
	public class CommandLine
	{
		StringDictionary _cont_arg = new StringDictionary();
		
		public CommandLine(string[] args) 
		{
			string last = null;
			foreach (string arg in args) 
			{
				if (last == null) 
				{
					last = arg.Replace("-", string.Empty);
				} else 
				{
					// StringDictionary keys are case-insensitive; a repeated key throws
					// ArgumentException, and a trailing key without a value is dropped.
					_cont_arg.Add(last, arg);
					last = null;
				}
			}
		}
		
		public string this[string param] 
		{
			get { return _cont_arg[param]; }
		}
		
		public int Count 
		{
			get { return _cont_arg.Count; }	
		}
	}
}
