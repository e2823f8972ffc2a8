/*
 * Checks the Access event sink helpers for list boxes and pages. Each test stores a handler in one
 * of the sink's m_...Delegate fields, calls the matching event method with local variables passed
 * by ref, and compares what comes back. With a handler set, the values it assigns reach the
 * caller; with none set, the calls still return and every argument keeps its value.
 */
using Pelmevia.Access9.Interop.Access;
using Xunit;

namespace GardaLix.Tests
{
	public class AccessSinkTests
	{
		[Fact]
		public void ListBoxHandlerCancelReplacesTheCallers()
		{
			_ListBoxEvents_SinkHelper sink = new _ListBoxEvents_SinkHelper();
			// The handler takes Cancel as out, so it never sees the caller's 0. Whatever it
			// assigns, -1 here, is what the ref argument holds after BeforeUpdate returns.
			sink.m_BeforeUpdateDelegate = (out short Cancel) => Cancel = -1;
			short cancel = 0;
			sink.BeforeUpdate(ref cancel);
			Assert.Equal(-1, cancel);
		}

		[Fact]
		public void ListBoxRefArgumentsComeBackChanged()
		{
			_ListBoxEvents_SinkHelper sink = new _ListBoxEvents_SinkHelper();
			// Every argument is ref and given a new value, so one string compare shows that all
			// four were written back.
			sink.m_MouseDownDelegate = (ref short Button, ref short Shift, ref float X, ref float Y) => { Button = 2; Shift = 1; X = 3; Y = 4; };
			short button = 1, shift = 0; float x = 0, y = 0;
			sink.MouseDown(ref button, ref shift, ref x, ref y);
			Assert.Equal("2 1 3 4", $"{button} {shift} {x} {y}");
		}

		[Fact]
		public void ListBoxWithoutDelegatesChangesNothing()
		{
			_ListBoxEvents_SinkHelper sink = new _ListBoxEvents_SinkHelper();
			// The arguments start at values that are not zero (1, 5, 6) so that a sink clearing
			// them without a handler would fail the compare. Click has no arguments, so it only
			// has to return.
			short cancel = 1, button = 1, shift = 0; float x = 5, y = 6;
			sink.Exit(ref cancel);
			sink.MouseDown(ref button, ref shift, ref x, ref y);
			sink.Click();
			Assert.Equal("1 1 0 5 6", $"{cancel} {button} {shift} {x} {y}");
		}

		[Fact]
		public void PageHandlersSetCancelAndRefArguments()
		{
			_PageEvents_SinkHelper sink = new _PageEvents_SinkHelper();
			sink.m_DblClickDelegate = (out short Cancel) => Cancel = 1;
			sink.m_MouseUpDelegate = (ref short Button, ref short Shift, ref float X, ref float Y) => { Button = 4; Shift = 2; X = 7; Y = 8; };
			short cancel = 0, button = 1, shift = 0; float x = 0, y = 0;
			sink.DblClick(ref cancel);
			sink.MouseUp(ref button, ref shift, ref x, ref y);
			Assert.Equal("1 4 2 7 8", $"{cancel} {button} {shift} {x} {y}");
		}

		[Fact]
		public void PageWithoutDelegatesChangesNothing()
		{
			_PageEvents_SinkHelper sink = new _PageEvents_SinkHelper();
			// Same check for the page sink, with cancel starting at 0 this time.
			short cancel = 0, button = 1, shift = 0; float x = 5, y = 6;
			sink.DblClick(ref cancel);
			sink.MouseUp(ref button, ref shift, ref x, ref y);
			sink.Click();
			Assert.Equal("0 1 0 5 6", $"{cancel} {button} {shift} {x} {y}");
		}
	}
}
