using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Elrevia.Vcl.Controls;
using TestCurveFitForm;
using Xunit;
using Win = Elrevia.Vcl.Windows.Unit;

namespace TestCurveFit.Tests
{
	/// <summary>
	/// One run of the program from its real start (Main: the units' initialisation, CreateForm from the form
	/// resource, the application's own message loop) on the Win32 stand-in, driven as a user drives it: at the
	/// application's idle time each step posts the window messages of a click to a control's window, and once
	/// they are handled the memo's window text is recorded. The message boxes the stand-in prints are kept too.
	/// </summary>
	public class ProgramRun
	{
		public readonly Dictionary<string, string> Memo = new Dictionary<string, string>();
		public readonly string MessageBoxes;
		public readonly bool Ended;
		public readonly bool FormWindowGone;

		/// <summary>
		/// Steps run in list order, one per idle time. Memo is keyed by step name.
		/// </summary>
		readonly List<KeyValuePair<string, Action<TFormMain>>> Steps = new List<KeyValuePair<string, Action<TFormMain>>>();
		int Next;

		public ProgramRun()
		{
			Step("start", f => { });
			Step("set 2", f => Click(f.udDataSet, true));
			Step("set 1", f => Click(f.udDataSet, false));
			Step("set 2 again", f => Click(f.udDataSet, true));
			Step("set 3", f => Click(f.udDataSet, true));
			Step("set 4", f => Click(f.udDataSet, true));
			Step("4 terms", f => Click(f.udNumTerms, true));
			Step("5 terms", f => Click(f.udNumTerms, true));
			Step("back to 4 terms", f => Click(f.udNumTerms, false));
			Step("3 terms", f => Click(f.udNumTerms, false));
			Step("method 2", f => Click(f.udTestNo, true));
			Step("method 1", f => Click(f.udTestNo, false));
			for (int Set = 5; Set <= 9; Set++)
				Step("set " + Set, f => Click(f.udDataSet, true));
			Step("set 9, method 2", f => Click(f.udTestNo, true));
			Step("set 8, method 2", f => Click(f.udDataSet, false));
			Step("close", f => Click(f.btnClose, true));

			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			// Hooked before Main starts, so the first idle time of the program's own loop already
			// runs the first step.
			Elrevia.Vcl.Forms.Unit.Application.OnIdle += Idle;
			string Log = Path.GetTempFileName();
			// Descriptor 2 itself is redirected, not Console.Error, so output written straight to
			// the process's stderr lands in the log too. The old descriptor is kept to restore it.
			int SavedStdErr = dup(2), LogFd = open(Log, 0x241, 0x1A4); // O_WRONLY | O_CREAT | O_TRUNC, 0644
			dup2(LogFd, 2);
			try
			{
				// Main runs on its own thread so that a loop that never ends is cut off by the
				// 60-second Join. Ended is then false.
				Thread Run = new Thread(() => TestCurveFit.Unit.Main());
				Run.Start();
				Ended = Run.Join(TimeSpan.FromSeconds(60));
			}
			finally
			{
				// Restored before the log is read, so later output goes back to the real stderr.
				dup2(SavedStdErr, 2);
				close(LogFd);
			}
			MessageBoxes = File.ReadAllText(Log);
			File.Delete(Log);
			// The handle is read only once Main has returned. Otherwise the program's thread could
			// still be changing it.
			FormWindowGone = Ended && TestCurveFitForm.Unit.FormMain.HandleAllocated() == false;
		}

		void Step(string Name, Action<TFormMain> Click)
		{
			Steps.Add(new KeyValuePair<string, Action<TFormMain>>(Name, Click));
		}

		// Called by the program's loop when its queue is empty: the last step's messages are handled.
		void Idle(object Sender, ref bool Done)
		{
			TFormMain Form = TestCurveFitForm.Unit.FormMain;
			// No step runs before the form is shown, and none runs after the last step.
			if (Form == null || !Form.Visible || Next >= Steps.Count)
				return;
			// The text read here belongs to the previous step, whose messages are now handled. The
			// last step, "close", never gets an entry.
			if (Next > 0)
				Memo[Steps[Next - 1].Key] = WindowText(Form.MemoResults.Handle);
			Steps[Next++].Value(Form);
		}

		static void Click(TWinControl Control, bool UpperHalf)
		{
			int X = Control.Width / 2, Y = UpperHalf ? Control.Height / 4 : Control.Height * 3 / 4;
			Win.PostMessage(Control.Handle, Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN, 1, X | Y << 16);
			Win.PostMessage(Control.Handle, Elrevia.Vcl.Messages.Unit.WM_LBUTTONUP, 0, X | Y << 16);
		}

		static string WindowText(uint Handle)
		{
			// Room for the whole report; GetWindowText stops at the capacity.
			StringBuilder Text = new StringBuilder(65536);
			Win.GetWindowText(Handle, Text, Text.Capacity);
			return Text.ToString();
		}

		[DllImport("libc")] static extern int dup(int fd);
		[DllImport("libc")] static extern int dup2(int fd, int fd2);
		[DllImport("libc")] static extern int open(string path, int flags, int mode);
		[DllImport("libc")] static extern int close(int fd);
	}

	/// <summary>
	/// ProgramRun is built once and shared by every test of the collection, so the program runs a
	/// single time.
	/// </summary>
	[CollectionDefinition("2 the program")]
	public class ProgramCollection : ICollectionFixture<ProgramRun> { }

	/// <summary>The program's jobs, each read from the one run of the program.</summary>
	[Collection("2 the program")]
	public class JobsTests
	{
		readonly ProgramRun Run;

		public JobsTests(ProgramRun Run)
		{
			this.Run = Run;
		}

		[Fact]
		public void StartShowsTheFitOfTheInitialSettings()
		{
			string Memo = Run.Memo["start"];
			Assert.StartsWith("Data Set: Taylor Data, Fit Test# 1\r\n I       X       Y   Ycalc  residual\r\n", Memo);
			Assert.Contains(" 0    1.00    2.07", Memo);
			Assert.Contains("   X^2\r\n", Memo);
			Assert.DoesNotContain("X^3", Memo);
		}

		[Fact]
		public void DataSetUpDownShowsThatSetsFit()
		{
			string Memo = Run.Memo["set 2"];
			Assert.StartsWith("Data Set: 2nd-order Test, Fit Test# 1\r\n", Memo);
			Assert.Contains(" 8    8.00  163.36  163.36", Memo);
			Assert.Contains("    12.566170   X^0\r\n    -6.283095   X^1\r\n     3.141568   X^2\r\n", Memo);
			Assert.Contains("correlation coefficient", Memo);
			// Going up to set 2 and back down gives exactly the starting report.
			Assert.Equal(Run.Memo["start"], Run.Memo["set 1"]);
		}

		[Fact]
		public void MoreTermsThanPointsAreRefused()
		{
			Assert.Contains("X^3", Run.Memo["4 terms"]);
			// With 5 terms requested, the memo holds only the refusal message.
			Assert.Equal("Too few sample points (4)\r\nfor requested terms   (5)\r\n", Run.Memo["5 terms"]);
			Assert.Equal(Run.Memo["4 terms"], Run.Memo["back to 4 terms"]);
		}

		[Fact]
		public void FitMethodTwoAddsTheCoefficientOfDetermination()
		{
			Assert.StartsWith("Data Set: Aladdin Theoretical, Fit Test# 2\r\n", Run.Memo["method 2"]);
			Assert.Contains("coefficient of determination", Run.Memo["method 2"]);
			Assert.DoesNotContain("coefficient of determination", Run.Memo["method 1"]);
			// Going back to method 1 reproduces set 4's report.
			Assert.Equal(Run.Memo["set 4"], Run.Memo["method 1"]);
		}

		[Fact]
		public void IdenticalValuesShowWhatTheFitComputesOrItsError()
		{
			// PolyFit's Gauss-Jordan elimination finds the normal equations of identical X values singular:
			// the memo stays cleared, the message box shows the error, and the program goes on.
			Assert.Equal("", Run.Memo["set 8"]);
			Assert.Contains("Error in GaussJordan2: matrix is singular.", Run.MessageBoxes);
			Assert.StartsWith("Data Set: Identical Y-values, Fit Test# 1\r\n", Run.Memo["set 9"]);
			// PolynomialCurveFit leaves the coefficients at zero when the X values do not vary.
			Assert.StartsWith("Data Set: Identical X-values, Fit Test# 2\r\n", Run.Memo["set 8, method 2"]);
			Assert.Contains("     0.000000   X^0\r\n", Run.Memo["set 8, method 2"]);
		}

		[Fact]
		public void CloseEndsTheMessageLoopAndTheProgram()
		{
			Assert.True(Run.Ended);
			Assert.True(Run.FormWindowGone);
		}
	}
}
