using System.Runtime.InteropServices;

namespace Pelmevia.Excel9.Interop.Excel
{
   /// <summary>
   /// Specifies a default behaviour. Yes, No or Guess.
   /// </summary>
   [ComVisible(false)]
   public enum XlYesNoGuess
   {
      /// <summary>
      /// Guess  (existing retained, new and empty cells assigned number or character type)
      /// </summary>
      xlGuess = 0,
      /// <summary>
      /// No
      /// </summary>
      xlNo = 2,
      /// <summary>
      /// Yes
      /// </summary>
      xlYes = 1,
   }
}
