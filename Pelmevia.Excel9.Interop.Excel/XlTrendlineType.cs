using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Enumerates trendline curve types
   /// </summary>
   [ComVisible(false)]
   public enum XlTrendlineType
   {
      /// <summary>
      /// An exponential trendline Equation: y = A* e^(B*x)
      /// </summary>
      xlExponential = 5,
      /// <summary>
      /// A linear trendline Equation: y = m*x + b
      /// </summary>
      xlLinear = -4132,
      /// <summary>
      /// A logarithmic trendline. Equation: y = A + B* ln(x)
      /// </summary>
      xlLogarithmic = -4133,
      /// <summary>
      /// A moving-average trendline
      /// </summary>
      xlMovingAvg = 6,
      /// <summary>
      /// A polynomial trendline (where x raised to a power) Equation: y = A + B*x + C*x^2 + D*x^3 + E*x^4 + F*x^5
      /// </summary>
      xlPolynomial = 3,
      /// <summary>
      /// A power trendline (where x is raised to a constant power)
      /// </summary>
      xlPower = 4,
   }
}
