/*
 * Only declarations: no member has a body, so what each call does depends entirely on the object
 * that implements these interfaces at run time.
 */
namespace Pelmevia.Access9.Interop.Access{
	// The Access objects GardaLix calls, with only the members it uses.
	public enum AcObjectType{
		acDefault = -1,
		acForm = 2,
		acReport = 3
	}

	public interface _Application{
		Microsoft.Office.Core.CommandBars CommandBars { get; }
		Forms Forms { get; }
		Reports Reports { get; }
		WizHook WizHook { get; }
		References References { get; }
		AcObjectType CurrentObjectType { get; }
		string CurrentObjectName { get; }
		object CurrentDb();
		/// <summary>
		/// Run takes the procedure name plus 29 by-reference arguments, so a caller must supply a
		/// variable for every one, even when the procedure needs fewer.
		/// </summary>
		object Run(string Procedure, ref object Arg1, ref object Arg2, ref object Arg3, ref object Arg4, ref object Arg5,
			ref object Arg6, ref object Arg7, ref object Arg8, ref object Arg9, ref object Arg10,
			ref object Arg11, ref object Arg12, ref object Arg13, ref object Arg14, ref object Arg15,
			ref object Arg16, ref object Arg17, ref object Arg18, ref object Arg19, ref object Arg20,
			ref object Arg21, ref object Arg22, ref object Arg23, ref object Arg24, ref object Arg25,
			ref object Arg26, ref object Arg27, ref object Arg28, ref object Arg29);
	}

	public interface Forms{
		int Count { get; }
		Form this[object Item] { get; }
	}

	public interface Reports{
		int Count { get; }
		Report this[object Item] { get; }
	}

	public interface Form{
		_Control ActiveControl { get; }
	}

	public interface Report{
		_Control ActiveControl { get; }
	}

	public interface _Control{
		object Object { get; }
	}

	public interface WizHook{
		int Key { set; }
		string OfficeAddInDir();
	}

	public interface References{
		Reference AddFromFile(string FileName);
	}

	public interface Reference{
	}
}
