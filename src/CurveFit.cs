/*
 * A test form loads a built-in sample data set, fits a polynomial to it and writes the results
 * into a memo. The data set, the fitting routine and the number of terms are each chosen by an
 * up-down control. Showing the form and clicking any of the three up-downs all call calculate_fit
 * with the current terms count; it then reads the other two controls' Position values itself. The
 * nested metaclass creates form instances for the framework. The second namespace re-declares
 * up-down members with designer attributes and forwards each one to the base control.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TestCurveFitForm
{
	public class TFormMain : Elrevia.Vcl.Forms.TForm
	{
		#region Form members included by visual designer must be declared as public
		
		public Elrevia.Vcl.StdCtrls.TMemo MemoResults;
		public Elrevia.Vcl.StdCtrls.TButton btnClose;
		public Elrevia.Vcl.StdCtrls.TEdit eDataSet;
		public Elrevia.Vcl.StdCtrls.TEdit eNumTerms;
		public Elrevia.Vcl.StdCtrls.TEdit eTestNo;
		public Elrevia.Vcl.StdCtrls.TLabel lblDataSet;
		public Elrevia.Vcl.StdCtrls.TLabel lblNumTerms;
		public Elrevia.Vcl.StdCtrls.TLabel lblTestNo;
		public Elrevia.Vcl.ComCtrls.TUpDown udDataSet;
		public Elrevia.Vcl.ComCtrls.TUpDown udNumTerms;
		public Elrevia.Vcl.ComCtrls.TUpDown udTestNo;
		#endregion Form members included by visual designer must be declared as public
		
		/// <summary>
		/// Fills x and y from the data set picked by udDataSet.Position and clears the memo. If
		/// there are enough points, it runs the fitter picked by udTestNo.Position, then
		/// re-evaluates the fitted polynomial at every x to list each point's fitted value and
		/// residual, followed by the coefficients and statistics. The evaluation and listing loops
		/// read a up to index nTerms - 1, so callers keep nTerms within its 16 slots.
		/// </summary>
		protected internal void calculate_fit([global::System.Runtime.InteropServices.In()] int nTerms)
		{
			// nTerms is the number of coefficients to calculate
			
			double[] x = new double[101];
			double[] y = new double[101];
			// Receives the fitted coefficients by ref, lowest power first; it stays all zeros if
			// no fitter runs.
			double[] a = new double[16];
			string strDesc = null;
			double fDet = 0d;
			double fCorr = 0d;
			// Number of valid entries in x and y; it stays 0 when the data-set position matches no
			// case.
			byte cPoints = 0;
			
			// Position 0, or any position not listed, leaves cPoints at 0 and strDesc null, so
			// with nTerms of 1 or more the "Too few sample points (0)" branch is taken.
			switch (udDataSet.Position)
			{
				case 0:
					break;
				case 1:
					strDesc = "Taylor Data";
					cPoints = 9;
					// Inclusive upper bound, so i runs 0..8 and x becomes 1..9.
					var loopTo = cPoints - 1;
					for (int i = 0; i <= loopTo; i++)
					{
						x[i] = i + 1;
					}
					y[0] =  2.07;
					y[1] =  8.6;
					y[2] =  14.42;
					y[3] =  15.8;
					y[4] =  18.92;
					y[5] =  17.96;
					y[6] =  12.98;
					y[7] =  6.45;
					y[8] =  0.27;
					break;
				case 2:
					strDesc = "2nd-order Test";
					cPoints = 9;
					var loopTo1 = cPoints - 1;
					// Here x runs 0..8 rather than 1..9.
					for (int i = 0; i <= loopTo1; i++)
					{
						x[i] = i;
					}
					y[0] =  12.566;
					y[1] =  9.425;
					y[2] =  12.566;
					y[3] =  21.991;
					y[4] =  37.699;
					y[5] =  59.69;
					y[6] =  87.964;
					y[7] =  122.521;
					y[8] =  163.362;
					break;
				case 3:
					strDesc = "3rd-order Test";
					cPoints = 9;
					var loopTo2 = cPoints - 1;
					for (int i = 0; i <= loopTo2; i++)
					{
						x[i] = i;
					}
					y[0] =  - 25.13256;
					y[1] =  - 15.70785;
					y[2] =  0.0;
					y[3] =  40.84041;
					y[4] =  125.6628;
					y[5] =  273.31659;
					y[6] =  502.6512;
					y[7] =  832.51605;
					y[8] =  1281.76056;
					break;
				case 4:
					// aladdin theoretical
					strDesc = "Aladdin Theoretical";
					// Only four points, so at most four terms pass the point-count check below.
					cPoints = 4;
					x[0] =  - 41.7;
					x[1] =  - 15.4;
					x[2] =  15.7;
					x[3] =  40.2;
					y[0] =  171.0;
					y[1] =  1365.0;
					y[2] =  2901.0;
					y[3] =  3924.0;
					break;
				case 5:
					// aladdin real measurement
					strDesc = "Aladdin Real: c=f(a)";
					cPoints = 4;
					x[0] =  - 41.4;
					x[1] =  - 14.7;
					x[2] =  14.9;
					x[3] =  41.3;
					y[0] =  589.0;
					y[1] =  1725.0;
					y[2] =  2730.0;
					y[3] =  4040.0;
					break;
				// The points of case 5 with the axes swapped, which fits the inverse relation.
				case 6:
					strDesc = "Aladdin Real: a=f(c)";
					cPoints = 4;
					x[0] =  589.0;
					x[1] =  1725.0;
					x[2] =  2730.0;
					x[3] =  4040.0;
					y[0] =  - 41.4;
					y[1] =  - 14.7;
					y[2] =  14.9;
					y[3] =  41.3;
					break;
				case 7:
					// The y values barely change across the x range.
					strDesc = "Aladdin Failed Pot";
					cPoints = 4;
					x[0] =  - 41.4;
					x[1] =  - 14.7;
					x[2] =  14.9;
					x[3] =  41.3;
					y[0] =  2048.0;
					y[1] =  2050.0;
					y[2] =  2047.0;
					y[3] =  2048.0;
					break;
				case 8:
					// Every x equals 2, so the x values have zero spread; this checks how each
					// fitter handles that degenerate input.
					strDesc = "Identical X-values";
					cPoints = 4;
					var loopTo3 = cPoints - 1;
					for (int i = 0; i <= loopTo3; i++)
					{
						x[i] = 2;
						y[i] = i + 1;
					}
					break;
				case 9:
					// Every y equals 2 while x goes 1..4.
					strDesc = "Identical Y-values";
					cPoints = 4;
					var loopTo4 = cPoints - 1;
					for (int i = 0; i <= loopTo4; i++)
					{
						x[i] = i + 1;
						y[i] = 2;
					}
					break;
				case 10:
					// NIST 10th order polynomial data (set#3)
					strDesc = "NIST 10th-order polynomial";
					// 82 points with x rising from about -8.78 to -3.13.
					cPoints = 82;
					x[0] =  - 8.781464495;
					y[0] =  0.7668;
					x[1] =  - 8.726767166;
					y[1] =  0.7739;
					x[2] =  - 8.66695597;
					y[2] =  0.7681;
					x[3] =  - 8.663140179;
					y[3] =  0.7633;
					x[4] =  - 8.56735134;
					y[4] =  0.7675;
					x[5] =  - 8.511026475;
					y[5] =  0.7665;
					x[6] =  - 8.473531488;
					y[6] =  0.7678;
					x[7] =  - 8.363211311;
					y[7] =  0.7705;
					x[8] =  - 8.247337057;
					y[8] =  0.7697;
					x[9] =  - 8.165388579;
					y[9] =  0.7703;
					x[10] =  - 8.107682739;
					y[10] =  0.7713;
					x[11] =  - 7.971428747;
					y[11] =  0.77;
					x[12] =  - 7.886056648;
					y[12] =  0.7702;
					x[13] =  - 7.823908741;
					y[13] =  0.7736;
					x[14] =  - 7.676129393;
					y[14] =  0.7749;
					x[15] =  - 7.588043762;
					y[15] =  0.7761;
					x[16] =  - 7.522878745;
					y[16] =  0.7775;
					x[17] =  - 7.352812702;
					y[17] =  0.7796;
					x[18] =  - 7.283412422;
					y[18] =  0.7809;
					x[19] =  - 7.218819279;
					y[19] =  0.7841;
					x[20] =  - 7.115148017;
					y[20] =  0.7975;
					x[21] =  - 7.072065318;
					y[21] =  0.7897;
					x[22] =  - 6.995678626;
					y[22] =  0.7961;
					x[23] =  - 6.955852379;
					y[23] =  0.8053;
					x[24] =  - 6.920818754;
					y[24] =  0.7971;
					x[25] =  - 6.860120914;
					y[25] =  0.8116;
					x[26] =  - 6.835647144;
					y[26] =  0.8061;
					x[27] =  - 6.815308569;
					y[27] =  0.8162;
					x[28] =  - 6.774174009;
					y[28] =  0.8131;
					x[29] =  - 6.691862621;
					y[29] =  0.8253;
					x[30] =  - 6.684029655;
					y[30] =  0.8301;
					x[31] =  - 6.661145254;
					y[31] =  0.8377;
					x[32] =  - 6.628932138;
					y[32] =  0.8329;
					x[33] =  - 6.53165267;
					y[33] =  0.846;
					x[34] =  - 6.519993057;
					y[34] =  0.8515;
					x[35] =  - 6.478861916;
					y[35] =  0.8498;
					x[36] =  - 6.392544977;
					y[36] =  0.8602;
					x[37] =  - 6.378719832;
					y[37] =  0.8664;
					x[38] =  - 6.355462942;
					y[38] =  0.8667;
					x[39] =  - 6.323946875;
					y[39] =  0.8641;
					x[40] =  - 6.300769497;
					y[40] =  0.8692;
					x[41] =  - 6.224098421;
					y[41] =  0.8751;
					x[42] =  - 6.204119983;
					y[42] =  0.8766;
					x[43] =  - 6.159517513;
					y[43] =  0.8741;
					x[44] =  - 6.118102026;
					y[44] =  0.8809;
					x[45] =  - 6.109523091;
					y[45] =  0.8859;
					x[46] =  - 6.067374056;
					y[46] =  0.8809;
					x[47] =  - 6.065855188;
					y[47] =  0.8834;
					x[48] =  - 5.991399828;
					y[48] =  0.8804;
					x[49] =  - 5.953504836;
					y[49] =  0.8872;
					x[50] =  - 5.910094889;
					y[50] =  0.8856;
					x[51] =  - 5.853871964;
					y[51] =  0.8885;
					x[52] =  - 5.79832982;
					y[52] =  0.8959;
					x[53] =  - 5.752272167;
					y[53] =  0.8898;
					x[54] =  - 5.642065153;
					y[54] =  0.89;
					x[55] =  - 5.598599459;
					y[55] =  0.8919;
					x[56] =  - 5.482672118;
					y[56] =  0.8913;
					x[57] =  - 5.290645224;
					y[57] =  0.8934;
					x[58] =  - 5.171791386;
					y[58] =  0.8959;
					x[59] =  - 5.132414673;
					y[59] =  0.8964;
					x[60] =  - 5.031376979;
					y[60] =  0.891;
					x[61] =  - 4.974284616;
					y[61] =  0.894;
					x[62] =  - 4.851705903;
					y[62] =  0.8971;
					x[63] =  - 4.811352704;
					y[63] =  0.8963;
					x[64] =  - 4.680685696;
					y[64] =  0.8977;
					x[65] =  - 4.64454848;
					y[65] =  0.8957;
					x[66] =  - 4.517126416;
					y[66] =  0.9021;
					x[67] =  - 4.358625055;
					y[67] =  0.9052;
					x[68] =  - 4.358426747;
					y[68] =  0.9039;
					x[69] =  - 4.329846955;
					y[69] =  0.9035;
					x[70] =  - 4.324130045;
					y[70] =  0.9072;
					x[71] =  - 4.290560426;
					y[71] =  0.9047;
					x[72] =  - 4.143573228;
					y[72] =  0.909;
					x[73] =  - 4.098269308;
					y[73] =  0.9074;
					x[74] =  - 3.928486195;
					y[74] =  0.9078;
					x[75] =  - 3.885055584;
					y[75] =  0.9129;
					x[76] =  - 3.709075441;
					y[76] =  0.9139;
					x[77] =  - 3.66174277;
					y[77] =  0.9119;
					x[78] =  - 3.499489089;
					y[78] =  0.9199;
					x[79] =  - 3.408378962;
					y[79] =  0.9209;
					x[80] =  - 3.2644011;
					y[80] =  0.9228;
					x[81] =  - 3.13200249;
					y[81] =  0.9219;
					break;
			}
			
			// Clearing first makes the memo show only this run's output.
			MemoResults.Clear();
			
			// Requires at least as many points as coefficients. For example, the 4-point sets
			// accept nTerms up to 4; with nTerms 5 the else branch reports 4 against 5.
			if (nTerms <= cPoints)
			{
				// If udTestNo.Position matches neither case, these stay 0 and a stays all zeros,
				// so each Ycalc is 0 and each residual is simply -y.
				fCorr = 0d;
				fDet = 0d;
				// Test 1 returns only the correlation; test 2 also returns the coefficient of
				// determination into fDet.
				switch (udTestNo.Position)
				{
					case 1:
						CurveFit.Unit.PolyFit(x, y, ref a, ref fCorr, cPoints, nTerms);
						break;
					case 2:
						CurveFitGARREDEX.Unit.PolynomialCurveFit(x, y, ref a, ref fDet, ref fCorr, cPoints, nTerms);
						break;
				}
				MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("Data Set: %s, Fit Test# %d", new object[] { strDesc, udTestNo.Position }));
				MemoResults.Lines.Add(" I       X       Y   Ycalc  residual");
				int pwStart = 0;
				var loopTo5 = cPoints - 1;
				for (int i = pwStart; i <= loopTo5; i++)
				{
					// For each point, s accumulates a[k]*x^k while pow steps through the powers of
					// x. Example: nTerms 3, a = [1, 2, 3], x = 2 gives s = 1, then 1 + 2*2 = 5,
					// then 5 + 3*4 = 17.
					double s = 0;
					double pow = 1.0d;
					var loopTo6 = nTerms - 1;
					for (int pwCount = pwStart; pwCount <= loopTo6; pwCount++)
					{
						// A NaN or infinite intermediate throws and ends the listing; lines
						// already added stay in the memo.
						s = CheckFinite(s + a[pwCount] * pow);
						pow = CheckFinite(pow * x[i]);
					}
					// A positive residual means the fitted curve lies above the sample.
					var fRes = CheckFinite(s - y[i]);
					MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("%2d %7.2f %7.2f %7.2f %9.5f", new object[] { i, x[i], y[i], s, fRes }));
				}
				MemoResults.Lines.Add("");
				MemoResults.Lines.Add("Coefficients");
				int pw2Start = 0;
				var loopTo7 = nTerms - 1;
				for (int i = pw2Start; i <= loopTo7; i++)
				{
					// Index i is the power of x, matching the order used in the evaluation loop
					// above.
					MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("%13.6f   X^%d", new object[] { a[i], i }));
				}
				MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("%13.10f   correlation coefficient", new object[] { fCorr }));
				// Only test 2 fills fDet, so it is printed only in that case.
				if (udTestNo.Position == 2)
					MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("%13.10f   coefficient of determination", new object[] { fDet }));
			}
			else
			{
				// Reached when more terms are requested than there are points; no fit is run.
				MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("Too few sample points (%d)", new object[] { cPoints }));
				MemoResults.Lines.Add(Elrevia.Vcl.SysUtils.Unit.Format("for requested terms   (%d)", new object[] { nTerms }));
			}
		}
		
		/// <summary>
		/// Turns NaN or infinity into an OverflowException so a runaway value stops the output
		/// instead of being printed. For example, with x = 1e200 and three terms, pow reaches
		/// 1e400, which is infinity, and the call throws.
		/// </summary>
		private static double CheckFinite(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
				throw new OverflowException();
			return value;
		}
		
		public void btnCloseClick(object Sender)
		{
			Close();
		}
		
		/// <summary>
		/// Fills the memo when the form first appears, using the controls' initial positions.
		/// </summary>
		public void FormShow(object Sender)
		{
			calculate_fit(udNumTerms.Position);
		}
		
		/// <summary>
		/// All three up-down handlers pass udNumTerms.Position, whichever control was clicked;
		/// calculate_fit reads the other two controls' positions itself, so every click recomputes
		/// from the current state of all three.
		/// </summary>
		public void udDataSetClick(object Sender, Elrevia.Vcl.ComCtrls.TUDBtnType Button)
		{
			calculate_fit(udNumTerms.Position);
		}
		
		public void udNumTermsClick(object Sender, Elrevia.Vcl.ComCtrls.TUDBtnType Button)
		{
			calculate_fit(udNumTerms.Position);
		}
		
		public void udTestNoClick(object Sender, Elrevia.Vcl.ComCtrls.TUDBtnType Button)
		{
			calculate_fit(udNumTerms.Position);
		}

		public TFormMain(System.ComponentModel.Component AOwner) : 
				base(AOwner)
		{
		}
		
		/// <summary>
		/// Forwards the Dummy value and border style to the base form; the attributes declare
		/// defaults of 0 and bsNone.
		/// </summary>
		public TFormMain(System.ComponentModel.Component AOwner, [global::System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [global::System.Runtime.InteropServices.DefaultParameterValue(Elrevia.Vcl.Forms.TBorderStyle.bsNone), global::System.Runtime.InteropServices.In()] Elrevia.Vcl.Forms.TBorderStyle a) : 
				base(AOwner, Dummy, a)
		{
		}
		
		/// <summary>
		/// Metaclass for TFormMain: a single shared instance that the framework uses to create new
		/// forms of this type.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class MetaTFormMain : Elrevia.Vcl.Forms.TForm.MetaTForm
		{
			/// <summary>
			/// Set once by the static constructor below.
			/// </summary>
			public static TFormMain.MetaTFormMain Instance;
			
			/// <summary>
			/// Records this form's type handle and links to the base form's metaclass as its
			/// parent.
			/// </summary>
			public MetaTFormMain()
			{
				FInstanceTypeHandle = typeof(TFormMain).TypeHandle;
				FClassParent = Elrevia.Vcl.Forms.TForm.MetaTForm.Instance;
			}
			
			/// <summary>
			/// Creates the shared Instance and then forces TFormMain's class constructor to run, so
			/// the form's static setup is done before the metaclass is used.
			/// </summary>
			static MetaTFormMain()
			{
				Instance = new TFormMain.MetaTFormMain();
				RuntimeHelpers.RunClassConstructor(typeof(TFormMain).TypeHandle);
			}
			
			/// <summary>
			/// Builds a form with only an owner, through the one-argument constructor.
			/// </summary>
			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new TFormMain(AOwner);
			}
			
			/// <summary>
			/// Builds a form through the three-argument constructor, passing the dummy value and
			/// border style through unchanged.
			/// </summary>
			public override object CreateNew(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue(Elrevia.Vcl.Forms.TBorderStyle.bsNone)] Elrevia.Vcl.Forms.TBorderStyle a)
			{
				return new TFormMain(AOwner, Dummy, a);
			}
		}
	}
}

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// Up-down control whose members each forward to TCustomUpDown. The `new` re-declarations add
	/// Browsable(true) and DefaultValue attributes so the designer lists these members and knows
	/// their defaults.
	/// </summary>
	public class TUpDown : TCustomUpDown
	{
		
		[DefaultValue((short)1)]
		[Browsable(true)]
		new public TUDAlignButton AlignButton
		{
			get
			{
				return base.AlignButton;
			}
			set
			{
				base.AlignButton = value;
			}
		}

		/// <summary>
		/// Each get_/set_/stored_ trio forwards the accessor and the stored check straight to the
		/// base member.
		/// </summary>
		new public Elrevia.Vcl.Controls.TAnchors get_Anchors()
		{
			return base.Anchors;
		}

		new public void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value)
		{
			base.Anchors = Value;
		}

		new public bool stored_Anchors()
		{
			return base.stored_Anchors();
		}
		
		[Browsable(true)]
		new public Elrevia.Vcl.Controls.TWinControl Associate
		{
			get
			{
				return base.Associate;
			}
			set
			{
				base.Associate = value;
			}
		}
		
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		new public bool ArrowKeys
		{
			get
			{
				return base.ArrowKeys;
			}
			set
			{
				base.ArrowKeys = value;
			}
		}

		new public bool get_Enabled()
		{
			return base.Enabled;
		}

		new public void set_Enabled(bool Value)
		{
			base.Enabled = Value;
		}

		new public bool stored_Enabled()
		{
			return base.stored_Enabled();
		}

		new public string get_Hint()
		{
			return base.Hint;
		}

		new public void set_Hint(string Value)
		{
			base.Hint = Value;
		}

		new public bool stored_Hint()
		{
			return base.stored_Hint();
		}
		
		/// <summary>
		/// The attribute gives Min a default of 0 and Max a default of 100; Position, which the
		/// form reads, is declared with a default of 0.
		/// </summary>
		[DefaultValue((short)0)]
		[Browsable(true)]
		new public short Min
		{
			get
			{
				return base.Min;
			}
			set
			{
				base.Min = value;
			}
		}
		
		[DefaultValue((short)100)]
		[Browsable(true)]
		new public short Max
		{
			get
			{
				return base.Max;
			}
			set
			{
				base.Max = value;
			}
		}
		
		[DefaultValue(1)]
		[Browsable(true)]
		new public int Increment
		{
			get
			{
				return base.Increment;
			}
			set
			{
				base.Increment = value;
			}
		}
		
		[Browsable(true)]
		new public Elrevia.Vcl.Controls.TSizeConstraints Constraints
		{
			get
			{
				return base.Constraints;
			}
			[param: In()]
			set
			{
				base.Constraints = value;
			}
		}
		
		[DefaultValue((short)1)]
		[Browsable(true)]
		new public TUDOrientation Orientation
		{
			get
			{
				return base.Orientation;
			}
			set
			{
				base.Orientation = value;
			}
		}
		
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		new public bool ParentShowHint
		{
			get
			{
				return base.ParentShowHint;
			}
			set
			{
				base.ParentShowHint = value;
			}
		}
		
		[Browsable(true)]
		new public Elrevia.Vcl.Menus.TPopupMenu PopupMenu
		{
			get
			{
				return base.PopupMenu;
			}
			set
			{
				base.PopupMenu = value;
			}
		}
		
		/// <summary>
		/// TFormMain reads this value to choose the data set, the fitter and the number of terms.
		/// </summary>
		[DefaultValue((short)0)]
		[Browsable(true)]
		new public short Position
		{
			get
			{
				return base.Position;
			}
			set
			{
				base.Position = value;
			}
		}

		new public bool get_ShowHint()
		{
			return base.ShowHint;
		}

		new public void set_ShowHint(bool Value)
		{
			base.ShowHint = Value;
		}

		new public bool stored_ShowHint()
		{
			return base.stored_ShowHint();
		}
		
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		new public Elrevia.Vcl.Controls.TTabOrder TabOrder
		{
			get
			{
				return base.TabOrder;
			}
			set
			{
				base.TabOrder = value;
			}
		}
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		new public bool TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}
		
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		new public bool Thousands
		{
			get
			{
				return base.Thousands;
			}
			set
			{
				base.Thousands = value;
			}
		}

		new public bool get_Visible()
		{
			return base.Visible;
		}

		new public void set_Visible(bool Value)
		{
			base.Visible = Value;
		}

		new public bool stored_Visible()
		{
			return base.stored_Visible();
		}
		
		[Browsable(true)]
		[DefaultValue((short)0)]
		new public bool Wrap
		{
			get
			{
				return base.Wrap;
			}
			set
			{
				base.Wrap = value;
			}
		}
		
		/// <summary>
		/// MethodImplOptions.Synchronized makes the method lock on the control instance while it
		/// runs; the same holds for each event accessor below.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		new public TUDChangingEvent get_OnChanging()
		{
			return base.get_OnChanging();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnChanging(TUDChangingEvent Value)
		{
			base.set_OnChanging(Value);
		}

		/// <summary>
		/// Add and remove forward to the base event, so a handler attached through this type goes
		/// into the base class's handler list.
		/// </summary>
		public new event TUDChangingEvent OnChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnChanging += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnChanging -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public TUDChangingEventEx get_OnChangingEx()
		{
			return base.get_OnChangingEx();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnChangingEx(TUDChangingEventEx Value)
		{
			base.set_OnChangingEx(Value);
		}

		public new event TUDChangingEventEx OnChangingEx
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnChangingEx += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnChangingEx -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup()
		{
			return base.get_OnContextPopup();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value)
		{
			base.set_OnContextPopup(Value);
		}

		public new event Elrevia.Vcl.Controls.TContextPopupEvent OnContextPopup
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnContextPopup += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnContextPopup -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public TUDClickEvent get_OnClick()
		{
			return base.get_OnClick();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnClick(TUDClickEvent Value)
		{
			base.set_OnClick(Value);
		}

		public new event TUDClickEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnClick += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnClick -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter()
		{
			return base.get_OnEnter();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnEnter(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnEnter(Value);
		}

		public new event Elrevia.Vcl.Classes.TNotifyEvent OnEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnEnter += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnEnter -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Classes.TNotifyEvent get_OnExit()
		{
			return base.get_OnExit();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnExit(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_OnExit(Value);
		}

		public new event Elrevia.Vcl.Classes.TNotifyEvent OnExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnExit += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnExit -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown()
		{
			return base.get_OnMouseDown();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value)
		{
			base.set_OnMouseDown(Value);
		}

		public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseDown += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseDown -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove()
		{
			return base.get_OnMouseMove();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value)
		{
			base.set_OnMouseMove(Value);
		}

		public new event Elrevia.Vcl.Controls.TMouseMoveEvent OnMouseMove
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseMove += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseMove -= value;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp()
		{
			return base.get_OnMouseUp();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		new public void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value)
		{
			base.set_OnMouseUp(Value);
		}

		public new event Elrevia.Vcl.Controls.TMouseEvent OnMouseUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnMouseUp += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnMouseUp -= value;
			}
		}

		/// <summary>
		/// Passes the owner to the base control; nothing else is set up here.
		/// </summary>
		public TUpDown(System.ComponentModel.Component AOwner) : 
				base(AOwner)
		{
		}
		
	}
}
