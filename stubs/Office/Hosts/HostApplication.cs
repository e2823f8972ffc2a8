// Stand-in for what every Office application does for its add-ins: loading them, raising their events, passing them mouse input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Extensibility;

namespace OfficeStandIn
{
	public abstract class HostApplication
	{
		public const int WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203;

		public CommandBarsImpl CommandBars { get; } = new CommandBarsImpl();
		public List<ADXAddinModule> Addins { get; } = new List<ADXAddinModule>();

		// beforeStartup runs between OnConnection and OnStartupComplete.
		public void Connect(IDTExtensibility2 addin, Action beforeStartup = null)
		{
			Array custom = new object[0];
			if (addin is ADXAddinModule module)
				Addins.Add(module);
			addin.OnConnection(this, ext_ConnectMode.ext_cm_Startup, null, ref custom);
			beforeStartup?.Invoke();
			addin.OnStartupComplete(ref custom);
		}

		public void Shutdown()
		{
			Array custom = new object[0];
			foreach (ADXAddinModule addin in Addins.ToArray())
			{
				addin.OnBeginShutdown(ref custom);
				addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			}
			Addins.Clear();
		}

		protected void RaiseEvents<T>(Action<T> raise)
		{
			foreach (ADXAddinModule addin in Addins.ToArray())
				foreach (T events in addin.GetEventComponents<T>())
					raise(events);
		}

		[DllImport("user32")]
		static extern int StandInMouseMessage(uint msg, int x, int y);

		// True when the add-in's mouse hook swallowed the message.
		public bool MouseMessage(int msg, int x, int y) => StandInMouseMessage((uint)msg, x, y) != 0;

		public bool Click(int x, int y) => MouseMessage(WM_LBUTTONDOWN, x, y) | MouseMessage(WM_LBUTTONUP, x, y);

		// Returns whether the double-click message itself was swallowed.
		public bool DoubleClick(int x, int y)
		{
			Click(x, y);
			bool swallowed = MouseMessage(WM_LBUTTONDBLCLK, x, y);
			MouseMessage(WM_LBUTTONUP, x, y);
			return swallowed;
		}
	}

	// Office's enumerators give Current == null past their end; the add-in loops on that.
	public class HostEnumerator : IEnumerator
	{
		readonly object[] items;
		int index = -1;

		public HostEnumerator(IEnumerable items)
		{
			this.items = items.Cast<object>().ToArray();
		}

		public object Current => index >= 0 && index < items.Length ? items[index] : null;

		public bool MoveNext()
		{
			if (index < items.Length)
				index++;
			return index < items.Length;
		}

		public void Reset() => index = -1;
	}
}
