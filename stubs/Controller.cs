// Stand-in for the safety controller: it loads Main, writes its inputs, runs it cycle by cycle and reads its outputs.
using System;
using System.Collections.Generic;
using System.Reflection;
using __Datatypes;

namespace SafetyCompanion
{
	public static class Controller
	{
		public static Main Start()
		{
			foreach (FieldInfo field in typeof(Main).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				field.SetValue(null, Convert.ChangeType(field.GetCustomAttribute<__FieldAttribute>().InitialValue, field.FieldType));
			}
			return new Main();
		}

		public static void Cycle(Main main, int milliseconds)
		{
			global::Main.__timer += milliseconds;
			main.__Main();
		}

		public static void Main(string[] args)
		{
			Main main = Start();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				int milliseconds;
				if (words.Length == 0 || !int.TryParse(words[0], out milliseconds))
				{
					Console.Error.WriteLine("refused: a line begins with the milliseconds since the last cycle: " + line);
					continue;
				}
				for (int i = 1; i < words.Length; i++)
				{
					string[] parts = words[i].Split('=');
					FieldInfo field = typeof(Main).GetField(parts[0]);
					if (field == null || !IsInput(field) || parts.Length != 2 || (parts[1] != "0" && parts[1] != "1"))
					{
						Console.Error.WriteLine("refused: " + words[i] + " is not name=0 or name=1 for an input of Main");
						continue;
					}
					field.SetValue(null, parts[1] == "1");
				}
				Cycle(main, milliseconds);
				List<string> outputs = new List<string>();
				foreach (FieldInfo field in typeof(Main).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					FieldType kind = field.GetCustomAttribute<__FieldAttribute>().Kind;
					if (kind == FieldType.SafeOutput || kind == FieldType.StandardOutput || kind == FieldType.SafeVariable)
					{
						outputs.Add(field.Name + "=" + ((bool)field.GetValue(null) ? "1" : "0"));
					}
				}
				Console.WriteLine(string.Join(" ", outputs));
			}
		}

		private static bool IsInput(FieldInfo field)
		{
			FieldType kind = field.GetCustomAttribute<__FieldAttribute>().Kind;
			return kind == FieldType.SafeInput || kind == FieldType.StandardInput;
		}
	}
}
