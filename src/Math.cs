/*
 * Supplies numeric range constants, thin wrappers over System.Math and an integer power routine
 * that throws OverflowException instead of returning an infinite result. The static constructor
 * fills the readonly fields, forces the static constructors of the System, Types, SysUtils and
 * SysConst units to run, then calls the empty Initialization hook last. IntPower walks the bits of
 * the exponent's magnitude, squaring the base and multiplying it into the result, and checks every
 * product with IsFinite.
 */
#pragma warning disable CS0626
namespace Elrevia.Vcl.Math
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.SysConst;

    using Elrevia.Delphi.System;

        public class Unit
        {
            public static readonly float MinSingle;
            public static readonly float MaxSingle;
            public static readonly double MinDouble;
            public static readonly double MaxDouble;
            public static readonly double MinExtended;
            public static readonly double MaxExtended;
            public static readonly long MinComp;
            public static readonly long MaxComp;
            internal static readonly double C1;
            internal static readonly double C2;

            static Unit()
            {
                MinSingle = float.Epsilon;
                MaxSingle = float.MaxValue;
                MinDouble = double.Epsilon;
                MaxDouble = double.MaxValue;
                MinExtended = double.Epsilon;
                MaxExtended = double.MaxValue;
                // Negation of long.MaxValue, one above long.MinValue, so MinComp and MaxComp form
                // a symmetric range.
                MinComp = -9223372036854775807;
                MaxComp = long.MaxValue;
                C1 = 1.0E-15;
                C2 = 1.0E-12;
                // RunClassConstructor runs each listed type's static constructor at most once, so
                // these dependent units are initialised before Initialization runs here.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysConst.Unit).TypeHandle);

                Initialization();
            }

            /// <summary>
            /// NaN counts as not finite, so IntPower also throws OverflowException when a product
            /// comes out NaN.
            /// </summary>
            private static bool IsFinite(double value)
            {
                return !double.IsInfinity(value) && !double.IsNaN(value);
            }

            [return: Extended]
            public static double IntPower([In, Extended] double Base, [In] int Exponent)
            {
                double result;
                double y;
                int LFactor;
                double LResult;

                // Math.Abs throws OverflowException for int.MinValue, so that exponent fails here.
                // Example, Base 2 and Exponent 5: factor 5 is odd, result 2, factor 4; y squares
                // to 4, factor 2; y squares to 16, factor 1; odd, result 32, factor 0, stop.
                LFactor = System.Math.Abs(Exponent);
                LResult = 1.0;
                y = Base;
                // Exponent 0 skips the loop and yields 1.0 for any base, NaN included.
                if (LFactor > 0)
                {
                    while (true)
                    {
                        if ((LFactor & 1) != 0)
                        {
                            LFactor--;
                            if (!IsFinite(LResult *= y))
                                throw new System.OverflowException();
                            // Breaking here, before squaring, avoids one extra squaring whose
                            // overflow would throw even though its value is never used.
                            if (LFactor <= 0)
                                break;
                        }
                        if (!IsFinite(y *= y))
                            throw new System.OverflowException();
                        LFactor >>= 1;
                    }
                }

                if (Exponent < 0)
                {
                    // The reciprocal is taken once at the end; a zero result, as from base 0 with
                    // a negative exponent, becomes infinity and throws.
                    if (!IsFinite(LResult = 1.0 / LResult))
                        throw new System.OverflowException();
                }

                result = LResult;
                return result;
            }

            public static int Min([In] int A, [In] int B)
            {
                return System.Math.Min(A, B);
            }

            public static int Max([In] int A, [In] int B)
            {
                return System.Math.Max(A, B);
            }
            [return: Extended]
            public static double Abs([In, Extended] double X)
            {
                return System.Math.Abs(X);
            }

            [return: Extended]
            public static double Log10([In, Extended] double X)
            {
                return System.Math.Log10(X);
            }

            /// <summary>X rounded to the nearest whole number, halves to the even one (as Delphi's Round).</summary>
            [return: Extended]
            public static double Round([In, Extended] double X)
            {
                return System.Math.Round(X, System.MidpointRounding.ToEven);
            }

            /// <summary>The IEEE remainder of X / Y: X - Y * (X / Y rounded to the nearest whole number, halves to even).</summary>
            [return: Extended]
            public static double IEEERemainder([In, Extended] double X, [In, Extended] double Y)
            {
                return System.Math.IEEERemainder(X, Y);
            }

            public static void Initialization()
            {
            }
        }
}

#pragma warning restore CS0626
