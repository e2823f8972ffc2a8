/*
 * Holds the per-symbology table of which barcode settings may be changed and their defaults, and
 * maps list positions to symbology numbers. It also reads and rewrites cell formulas that call the
 * PelmeviaBCString worksheet function. GetParams splits such a formula into its value, symbology
 * and two check-digit flags, and ApplyFormula and UndoFormula build on it. ExcelFormatPaint uses
 * these to copy settings between cells: Record stores the first matching cell's symbology, flags,
 * colors and font in static fields, and Play writes those static values onto the matching cells of
 * a selection. The symbology table is one static Hashtable that each new collection clears and
 * refills.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using Excel = Pelmevia.Excel9.Interop.Excel;

namespace GardaLix
{
  /// <summary>
  /// One row of the symbology table: five flags saying which settings may be changed for a
  /// symbology, plus the defaults those settings start from.
  /// </summary>
  public class ExcelSymbologyEnabledItem
  {
    /// <summary>
    /// Symbology numbers as passed to the worksheet function. 13 to 15 are not defined, so Logmars
    /// at 16 is reached from list position 13 through GetSymNo and GetIndexNo.
    /// </summary>
    public enum SymbologyList
    {
      Code39FullAscii = 1,
      I2of5 = 2,
      Codabar = 3, 
      MSIPlessey = 4,
      Code93 = 5,
      UPC_A = 6,
      UPC_E = 7,
      PostNet = 8,
      EanJan8 = 9, 
      EanJan13 = 10,
      Code128 = 11,
      Code39Standard = 12,
      Logmars = 16
    };

    /// <summary>
    /// The enum default 0 names no symbology; the constructor replaces it.
    /// </summary>
    public ExcelSymbologyEnabledItem.SymbologyList m_nSymList = new ExcelSymbologyEnabledItem.SymbologyList();
    
    public bool m_bSizeCanChange;
    public bool m_bResCanChange;
    public bool m_bCaptionCanChange;
    public bool m_bHasCheckCanChange;
    public bool m_bShowCheckCanChange;

    public int m_nDefaultSize;
    public int m_nDefaultRes;
    public int m_nDefaultCaption;
    public bool m_bDefaultHasCheck;
    public bool m_bDefaultShwCheck;
    /// <summary>
    /// Converts a one-based list position to a symbology number: 1 to 12 map to themselves, 13 maps
    /// to 16, and any other position, for example 0 or 14, falls back to 1.
    /// </summary>
    public static short GetSymNo(int index)
    {
      short shret = 1;
      try
      {
          if (index >= 1 && index <= 12)
          {
              shret = (short)index;
          }
          if (index == 13)
          {
              shret = 16;
          }
      }
      catch (Exception) { }
      return shret;
    }

    /// <summary>
    /// Inverse of GetSymNo: numbers 1 to 12 keep their value and 16 becomes position 13. Any other
    /// number, such as 13 or 20, gives 1.
    /// </summary>
    public static short GetIndexNo(int nSymNo)
    {
      short shret = 1;
      try
      {
        if(nSymNo >= 1 && nSymNo <= 12) 
        {
          shret = (short)nSymNo;
        }
        if(nSymNo == 16) 
        {
          shret = 13;
        }
      }
      catch (Exception) {}
      return shret;
    }

    /// <summary>
    /// Arguments come in two groups. First come the five can-change flags in the order size,
    /// resolution, caption, has-check, show-check, then the five defaults in the same order, which
    /// SetDefaults stores.
    /// </summary>
    public ExcelSymbologyEnabledItem( SymbologyList lindex, bool bscc, bool brcc, bool bccc, bool bhccc, bool bsccc, int nSize, int nRes, int nCap, bool bHasChk, bool bShwChk )
    {
      this.m_nSymList        = lindex;
      this.m_bSizeCanChange  = bscc;
      this.m_bResCanChange   = brcc;
      this.m_bCaptionCanChange  = bccc;
      this.m_bHasCheckCanChange = bhccc;
      this.m_bShowCheckCanChange = bsccc;

      this.SetDefaults(nSize, nRes, nCap, bHasChk, bShwChk);
    }

    public void SetDefaults(int nSize, int nRes, int nCap, bool bHasChk, bool bShwChk)
    {
      this.m_nDefaultSize     = nSize;
      this.m_nDefaultRes      = nRes;
      this.m_nDefaultCaption  = nCap;
      this.m_bDefaultHasCheck = bHasChk;
      this.m_bDefaultShwCheck = bShwChk;
    }
  } // class

  public class ExcelSymbologyEnabledItemCollection
  {
    /// <summary>
    /// Selects which can-change flag GetEnable reads from a row.
    /// </summary>
    public enum EnablesList
    {
      SizeCanChange = 0,
      ResCanChange = 1,
      CaptionCanChange = 2,
      HasDigitCanChange = 3,
      ShowCheckDigitCanChange = 4
    };

    /// <summary>
    /// Returns the table row for a symbology number, or null when the number has no row. The int is
    /// cast to the enum first because the keys are boxed enum values, and a boxed int of the same
    /// number would not equal them.
    /// </summary>
    public ExcelSymbologyEnabledItem GetPropItem(int lSym)
    {
      ExcelSymbologyEnabledItem eMeret = null;
      try
      {
        ExcelSymbologyEnabledItem.SymbologyList lus = (ExcelSymbologyEnabledItem.SymbologyList)(lSym);
        if (m_listEnables.ContainsKey(lus) == true)
        {
          eMeret = (ExcelSymbologyEnabledItem)m_listEnables[lus];
        }
      }
      catch (Exception)
      {
        return eMeret;
      }
      return eMeret;
    }

    /// <summary>
    /// Returns one can-change flag of a symbology; an unknown symbology number gives false.
    /// Example: GetEnable(8, CaptionCanChange) reads the PostNet row and returns false.
    /// </summary>
    public bool GetEnable(int lSym, EnablesList enableSpec)
    {
      bool bret = false;
      try
      {
        ExcelSymbologyEnabledItem.SymbologyList lus = (ExcelSymbologyEnabledItem.SymbologyList)(lSym);
        if (m_listEnables.ContainsKey(lus) == true)
        {
          ExcelSymbologyEnabledItem eMeret = (ExcelSymbologyEnabledItem)m_listEnables[lus];
          switch(enableSpec)
          {
            case EnablesList.SizeCanChange:
                bret = eMeret.m_bSizeCanChange;
                break;
            case EnablesList.ResCanChange:
                bret = eMeret.m_bResCanChange;
                break;
            case EnablesList.CaptionCanChange:
                bret = eMeret.m_bCaptionCanChange;
                break;
            case EnablesList.HasDigitCanChange:
                bret = eMeret.m_bHasCheckCanChange;
                break;
            case EnablesList.ShowCheckDigitCanChange:
                bret = eMeret.m_bShowCheckCanChange;
                break;
          }
        }
      }
      catch (Exception)
      {
        return bret;
      }
      return bret;
    }
    
    /// <summary>
    /// Static, so every instance reads the same table, and each constructor call refills it for all
    /// of them.
    /// </summary>
    public static Hashtable m_listEnables = new Hashtable();
    public ExcelSymbologyEnabledItemCollection()
    {

      // Clearing first lets a second instance be created, since Hashtable.Add throws on a key that
      // is already present.
      m_listEnables.Clear();
  
	    // Default sizes are 36 for most rows, 72 for the UPC and EAN rows and 9 for PostNet, with
	    // resolution 2 and caption 1 in every row. PostNet is the only row whose resolution cannot
	    // change.
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Code39FullAscii, new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Code39FullAscii , true,  true,  true,  true, true, 36, 2, 1, false, false));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.I2of5         , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.I2of5          , true,  true,  true,  true, false, 36, 2, 1, false, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Codabar       , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Codabar        , true,  true,  true,  true, false, 36, 2, 1, false, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.MSIPlessey    , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.MSIPlessey     , true,  true,  true, false, true, 36, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Code93        , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Code93         , true,  true,  true, false, true, 36, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.UPC_A         , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.UPC_A          , true,  true, false, false, false, 72, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.UPC_E         , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.UPC_E          , true,  true, false, false, false, 72, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.PostNet       , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.PostNet        , true, false, false, false, false, 9, 2, 1, true, false));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.EanJan8       , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.EanJan8        , true,  true, false, false, false, 72, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.EanJan13      , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.EanJan13       , true,  true, false, false, false, 72, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Code128       , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Code128        , true,  true,  true, false, true, 36, 2, 1, true, true));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Code39Standard, new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Code39Standard , true,  true,  true,  true, true, 36, 2, 1, false, false));
	    m_listEnables.Add( ExcelSymbologyEnabledItem.SymbologyList.Logmars       , new ExcelSymbologyEnabledItem( ExcelSymbologyEnabledItem.SymbologyList.Logmars        , true,  true,  true,  true, true, 36, 2, 1, false, false));
    }
  } // class

  /// <summary>
  /// Record and Play share state through static fields, so one recording serves each later Play
  /// until the next Record.
  /// </summary>
  public class ExcelFormatPaint
  {
    public static bool m_bCheck;
    public static bool m_bShowCheck;
    public static int m_nSym;
    public static int m_colorBkg;
    public static int m_colorFg;
    public static string m_sFontFaceName;
    public static int m_nFontSize;
    public static bool m_bRecorded;

    /// <summary>
    /// Gives every cell of the selection whose formula already calls the barcode function the
    /// recorded symbology, check flags, colors and font. Cells with other content are left
    /// untouched. Returns true when at least one cell was changed. An exception ends the walk
    /// silently, and cells changed before it keep their changes.
    /// </summary>
    public static bool Play(Excel.Range curSelRange)
    {
      bool bret = false;
      try
      {
        if (curSelRange != null)
        { 
          IEnumerator enuCells = curSelRange.Cells.GetEnumerator();
          // The enumerator starts before the first cell, so it is advanced once before Current is
          // read.
          enuCells.MoveNext();
          int nLoopCount = 0;
          // The loop breaks once the counter passes 10000, so at most 10001 cells are visited.
          int nMaxLoop = 10000;
          while (enuCells.Current != null)
          {
            Excel.Range myCell = (Excel.Range)enuCells.Current;

            // The displayed text reaches ApplyFormula, which uses it only when the formula cannot
            // be parsed and does not start with "=".
            string sText = myCell.Text.ToString();

            if (myCell.Formula != null)
            {
              string sFormula = (string)myCell.Formula;

              if (!sFormula.Equals(string.Empty) && FormulaStrings.IsOurFormula(sFormula))
              {
                FormulaStrings.ApplyFormula(ref sFormula, sText, m_nSym, m_bCheck, m_bShowCheck);

                myCell.Formula = sFormula;
                myCell.Font.ColorIndex   = m_colorFg;
                myCell.Interior.ColorIndex = m_colorBkg;
                myCell.Font.Name = m_sFontFaceName;
                myCell.Font.Size = m_nFontSize;
                bret = true;
              }
            }

            enuCells.MoveNext();
            nLoopCount++;
            if (nLoopCount > nMaxLoop)
              break;
          }
        }
      }
      catch(Exception)
      {
      }
      return bret;
    }

    /// <summary>
    /// Stores the settings of the first cell in the selection whose formula calls the barcode
    /// function and parses, then stops. Returns false when no cell qualifies, and the earlier
    /// recording then stays in place.
    /// </summary>
    public static bool Record(Excel.Range curSelRange)
    {
      bool bret = false; 
      try
      {
        if (curSelRange != null)
        { 
          IEnumerator enuCells = curSelRange.Cells.GetEnumerator();
          enuCells.MoveNext();
          int nLoopCount = 0;
          int nMaxLoop = 10000;
          while (enuCells.Current != null)
          {
            Excel.Range myCell = (Excel.Range)enuCells.Current;

            string sText = myCell.Text.ToString();

            if (myCell.Formula != null)
            {
              string sFormula = (string)myCell.Formula;

              if (!sFormula.Equals(string.Empty) && FormulaStrings.IsOurFormula(sFormula))
              {
                string sOldInput = string.Empty;
                int nSym = -1;
                bool bCheck = false;
                bool bShowCheck = false;
                bool bDoubleQuoted = false;

                if (FormulaStrings.GetParams(sFormula, ref sOldInput, ref nSym, ref bCheck, ref bShowCheck, ref bDoubleQuoted))
                {
                  m_bCheck = bCheck;
                  m_bShowCheck = bShowCheck;
                  m_nSym = nSym;
                  // Colors are kept as palette indexes, and Play writes them back the same way.
                  m_colorBkg = (int)myCell.Interior.ColorIndex;
                  m_colorFg = (int)myCell.Font.ColorIndex;
                  m_bRecorded = true;
                  m_sFontFaceName = (string)myCell.Font.Name;
                  // Convert.ToInt32 rounds halves to the even integer, so a 10.5 point font is
                  // stored as 10 and 11.5 as 12.
                  m_nFontSize = Convert.ToInt32(myCell.Font.Size);
                  bret = true;
                  break;
                }
              }
            }

            enuCells.MoveNext();
            nLoopCount++;
            if (nLoopCount > nMaxLoop)
              break;
          } // while
        }
      }
      catch(Exception)
      {
      }
      return bret;
    }
  }

  public class FormulaStrings
  {
    /// <summary>
    /// True when the name contains " EMC", " ELC" or " EHC" anywhere. A null name throws.
    /// </summary>
    public static bool IsCaptionFont(string sFontName)
    {
      if((sFontName.IndexOf(" EMC") >= 0) || (sFontName.IndexOf(" ELC") >= 0) || (sFontName.IndexOf(" EHC") >= 0))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// A matching name loses its last character, so a name ending in " EHC" comes back ending in "
    /// EH"; other names are returned unchanged.
    /// </summary>
    public static string GetHiddenFontName(string sFontName)
    {
      if(IsCaptionFont(sFontName))
      {
        return (sFontName.Substring(0, sFontName.Length - 1));
      }
      else
      {
        return sFontName;
      }
    }

    /// <summary>
    /// Either spelling of the call counts anywhere in the text, not only at its start. A null
    /// formula throws inside the try and gives false.
    /// </summary>
    public static bool IsOurFormula(string sFormula)
    {
      bool bret = false;

      try
      {
        if ((sFormula.IndexOf(_sOurFormulaStr) >= 0) || (sFormula.IndexOf(_sOurFormulaStrFULLNAME) >= 0))
        {
          bret = true;
        }
      }
      catch(Exception)
      {
        bret = false;
      }

      return bret;
    }

    public static string _sOurFormulaStr         = "=PelmeviaBCString("; 
    public static string _sOurFormulaStrFULLNAME = "=GardaLix.ExcelUDF.PelmeviaBCString(";

    /// <summary>
    /// Parses a formula in the form ApplyFormula builds. Trace for
    /// =PelmeviaBCString("A""B",11,TRUE,FALSE): the prefix is removed, and the suffix
    /// ",TRUE,FALSE)" sets bCheck true and bShowCheck false. The text after the last comma gives
    /// nSym 11, and the text before it is "A""B", which unescapes to A"B with bWrapValWithQuotes
    /// true. Returns false if the formula is not ours or no comma is left to split on.
    /// </summary>
    public static bool GetParams(string sFormula, ref string sVal, ref int nSym, ref bool bCheck, ref bool bShowCheck, ref bool bWrapValWithQuotes)
    {
      bool bret = false;

      try
      {
        if (IsOurFormula(sFormula))
        {
          //// Strip the start formula
          sFormula = sFormula.Replace(FormulaStrings._sOurFormulaStrFULLNAME, "");
          // Replace removes every occurrence, not only the leading one.
          sFormula = sFormula.Replace(FormulaStrings._sOurFormulaStr, "");

          //// Strip the trailing check digit flags
          if (sFormula.EndsWith(",FALSE,FALSE)"))
          {
            // Flags are recognised only in these four exact upper-case forms. When none matches,
            // bCheck and bShowCheck keep the caller's values and the closing parenthesis stays on
            // the text.
            bCheck = false;
            bShowCheck = false;
            sFormula = sFormula.Substring(0, sFormula.Length - ",FALSE,FALSE)".Length);
          }
          if (sFormula.EndsWith(",FALSE,TRUE)"))
          {
            bCheck = false;
            bShowCheck = true;
            sFormula = sFormula.Substring(0, sFormula.Length - ",FALSE,TRUE)".Length);
          }
          if (sFormula.EndsWith(",TRUE,FALSE)"))
          {
            bCheck = true;
            bShowCheck = false;
            sFormula = sFormula.Substring(0, sFormula.Length - ",TRUE,FALSE)".Length);
          }
          if (sFormula.EndsWith(",TRUE,TRUE)"))
          {
            bCheck = true;
            bShowCheck = true;
            sFormula = sFormula.Substring(0, sFormula.Length - ",TRUE,TRUE)".Length);
          }
          
          //// Strip and convert the symbol number
          try
          {
            // Text after the last comma that is not a number falls back to symbology 1.
            nSym = Convert.ToInt32(sFormula.Substring(sFormula.LastIndexOf(",") + 1));
          }
          catch(Exception)
          {
            nSym = 1;
          }

          //// The VALUE/Data will now be between the function open braket and the last comma
          sVal  = sFormula.Substring(0, sFormula.LastIndexOf(","));

          //// See if we are wrapped in quotes or not: a string literal starts and ends with a
          //// quote and holds only escaped (doubled) quotes between them
          bWrapValWithQuotes = sVal.Length > 1 && sVal.StartsWith("\"") && sVal.EndsWith("\"")
            && sVal.Substring(1, sVal.Length - 2).Replace("\"\"", "").IndexOf('"') < 0;

          // A quoted value such as "A""B" becomes A"B: the outer quotes are removed, then escaped
          // quotes collapsed.
          if (bWrapValWithQuotes)
          {
            //// Strip the enclosing quotes from around the data
            sVal = sVal.Substring(1,sVal.Length-2);

            //// Convert double quotes (escaped) back to single
            sVal = sVal.Replace("\"\"", "\"");
          }

          bret = true;
        }
      }
      catch(Exception)
      {
        bret = false;
      }

      return bret;
    }


    /// <summary>
    /// Rewrites formula in place. If it already calls the function, the old value is kept and only
    /// the symbology and flags change, with a literal re-quoted. Otherwise the body of an existing
    /// formula becomes the argument: =A1*2 with 11, true, false becomes
    /// =PelmeviaBCString(A1*2,11,True,False), because string.Format writes bools as True and False.
    /// A constant cell is wrapped as a quoted literal taken from inputValue.
    /// </summary>
    public static bool ApplyFormula(ref string formula, string inputValue, int isymbology, bool bCheckDigit, bool bShowCheckDigit)
    {
      bool bret = false;

      try
      {
        string sVal = string.Empty;
        int  nSym = -1; 
        bool bCheck = false;
        bool bShowCheck = false;
        bool bWrapValWithQuotes = false;

        if (GetParams(formula, ref sVal, ref nSym, ref bCheck, ref bShowCheck, ref bWrapValWithQuotes))
        {
          if(bWrapValWithQuotes)
          {
            // Doubling each quote reverses the unescaping done by GetParams, so A"B is written
            // back as "A""B".
            formula = string.Format(_sOurFormulaStr + "\"{0}\",{1},{2},{3})" , sVal.Replace("\"", "\"\"") , isymbology, bCheckDigit, bShowCheckDigit);
          }
          else
          {
            formula = string.Format(_sOurFormulaStr + "{0},{1},{2},{3})" , sVal , isymbology, bCheckDigit, bShowCheckDigit);
          }
        }
        else
        {
          if(formula.StartsWith("="))
          {
            string sFuncInput = formula.Substring(1); // Skip the starting equals character
            formula = string.Format(_sOurFormulaStr + "{0},{1},{2},{3})", sFuncInput, isymbology, bCheckDigit, bShowCheckDigit);
          }
          else
          {
            formula = string.Format(_sOurFormulaStr + "\"{0}\",{1},{2},{3})" , inputValue.Replace("\"","\"\""), isymbology, bCheckDigit, bShowCheckDigit);
          }
        }
      }
      catch(Exception)
      {
        bret = false;
      }

      return bret;
    }

    /// <summary>
    /// Recovers what the cell held before wrapping. A quoted literal gives its unescaped text, and
    /// an expression gets its "=" back so it is a formula again: for
    /// =PelmeviaBCString(A1*2,11,TRUE,FALSE), sOldInput becomes =A1*2. Returns false when the
    /// formula cannot be parsed.
    /// </summary>
    public static bool UndoFormula(string sFormula, ref string sOldInput)
    {
      bool bret = false; 

      try
      {
        int    num_Symbol = -1;
        bool   chk_Digit = false;
        bool   shwChkDigit = false;
        bool   bDblQuoted = false;

        if (GetParams(sFormula, ref sOldInput, ref num_Symbol, ref chk_Digit, ref shwChkDigit, ref bDblQuoted))
        {
          if (!bDblQuoted)
          {
            sOldInput = "=" + sOldInput; 
          }
          bret = true;
        }
      }
      catch(Exception)
      {
      }
      return bret;
    }
  }
}
