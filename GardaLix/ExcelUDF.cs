namespace GardaLix
{
  using System;
  using System.Runtime.InteropServices;
  using AddinExpress;
  using AddinExpress.MSO;
  /// <summary>
  ///   ADX Excel add-in module
  /// </summary>
  [ ProgId("GardaLix.ExcelUDF")]
  [ Guid("4F3B5810-083D-40C4-B886-808968002A2A")]
  [ ClassInterface(ClassInterfaceType.AutoDual)]
  public class ExcelUDF: AddinExpress.MSO.ADXExcelAddinModule
  {
    // required designer variable
    private System.ComponentModel.IContainer components = null;
    
    public ExcelUDF()
    {
      // This call is required by the Class Designer.
      InitializeComponent();
    }

    // This method is required by the Designer
    // Do not modify it using the code editor
    private void InitializeComponent()
    {
    }
    [System.Runtime.InteropServices.ComRegisterFunction()]
    public static void AddinRegister(Type t) {	
      AddinExpress.MSO.ADXExcelAddinModule.ADXExcelAddinRegister(t);	
    }
	
    [System.Runtime.InteropServices.ComUnregisterFunction()]
    public static void AddinUnregister(Type t) {	
      AddinExpress.MSO.ADXExcelAddinModule.ADXExcelAddinUnregister(t);	
    }

    public  string PelmeviaBCString(string inputValue, int nSymbology, bool bCheck_Digit, bool bShowCheckDigit)
    {
      string sBCReturnStr = "";

      int dwReserved_RESERVED = 0x400000;

      SeldeZa.QuadeTiaX xlBC = null;
      try
      {
        xlBC = new SeldeZa.QuadeTiaXClass();
        xlBC.Activate();
        xlBC.Value = inputValue;
        xlBC.Symbology = (short)nSymbology;
        // The control takes a short flag for the checksum, 1 to add a check digit and 0 for none.
        xlBC.CheckSum = bCheck_Digit?(short)1:(short)0;
        xlBC.ShwChkDigit = bShowCheckDigit;
        xlBC.bExternalCreate = true;

        // When the reserved flag bit is set, text is produced only if the low bit is also set;
        // otherwise the cell gets an empty string.
        if (((xlBC.dwReserved) & (dwReserved_RESERVED)) > 0)
        {
          if ((xlBC.dwReserved & 1) > 0)
          { 
            sBCReturnStr = xlBC.GetTransString();
          }
          else
          {
            sBCReturnStr = "";
          }
        }
        else
        {
          // Failures from the translation are swallowed so the cell shows an empty string rather
          // than an error dialog.
          try
          {
            sBCReturnStr = xlBC.GetTransString();
          }
          catch (System.Exception)
          {
          }
        }

        // The COM object is released on every call that gets this far, so a new control is created
        // per cell evaluation.
        Marshal.ReleaseComObject(xlBC);
        xlBC = null;
      }
      catch (System.Exception excep)
      {
        // Any failure in creating or setting up the control is shown to the user and the function
        // still returns an empty string. A control already created is released here too.
        if (xlBC != null)
          Marshal.ReleaseComObject(xlBC);
        System.Windows.Forms.MessageBox.Show("Exception thrown in TranslateBC()\n\n" + excep.Message );
      }

      return sBCReturnStr;
    }
  }
}
