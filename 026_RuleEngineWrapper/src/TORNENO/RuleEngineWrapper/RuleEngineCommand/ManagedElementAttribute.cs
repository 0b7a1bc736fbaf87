/*
 * Wraps a native element-attribute rule command and writes styled Excel sheets through
 * Infragistics. setModelXMinXMax and ExportCorrosion pass the held native pointer straight to
 * ElemAttrInterface, while Execute2 runs the plate read and then the stiffener read with the same
 * isGross flag. SetCellValueHeader, SetCellValue and SetColumnFormatting style header cells, typed
 * value cells and the sheet's frozen first row. Error state sits in three fields that the getErr
 * overrides hand to the ManagedRuleCommand base. Dispose releases the native command first, then
 * the base, then the exception helper.
 */
using System;
using System.Runtime.ExceptionServices;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
	public partial class ManagedElementAttribute : ManagedRuleCommand
	{
		/// <summary>
		/// Error code, prefix and extra message are returned unchanged by getErrCode, getErrPrefix
		/// and getAddErrMsg.
		/// </summary>
		private int errCode;
		private float AEToAPDist;
		private string strPrefix;
		private string strAddErrMsg;
		/// <summary>
		/// Native command pointer used by every ElemAttrInterface call in this class; nothing here
		/// checks it for null before passing it on.
		/// </summary>
		private unsafe TORNENO.RuleEngine.RuleEngineCommand.ElemAttrCommand* ElemAttrCmd;
		private readonly TORNENO.RuleEngineWrapper.Exception.RuleEngineException exceptionCmd;

		public unsafe void setModelXMinXMax(float XMin, float XMax)
		{
			ElemAttrInterface.ElemAttrCommand_setModelXMinXMax(ElemAttrCmd, XMin, XMax);
		}

		public unsafe int ExportCorrosion(bool isGross)
		{
			return ElemAttrInterface.ElemAttrCommand_ExportCorrosion(ElemAttrCmd, isGross);
		}

		/// <summary>
		/// The plate read runs before the stiffener read, and 0 is returned whatever they do; an
		/// exception from the plate read skips the stiffener read.
		/// </summary>
		public int Execute2(bool isGross)
		{
			ReadExcelPlatefile(isGross);
			ReadExcelStiffnerFile(isGross);
			return 0;
		}

		public void SetCellValueHeader(Infragistics.Documents.Excel.WorksheetCell cell, object value)
		{
			cell.Value = value;

			// Reformat cell
			cell.CellFormat.WrapText = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
			cell.CellFormat.VerticalAlignment = Infragistics.Documents.Excel.VerticalCellAlignment.Center;
			cell.CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Center;

			// Format the header cells with blue background and white bold text
			System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml("#002060");
			Infragistics.Documents.Excel.CellFillPattern backgroundFill = Infragistics.Documents.Excel.CellFill.CreateSolidFill(color);
			cell.CellFormat.Fill = backgroundFill;
			cell.CellFormat.Font.ColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(System.Drawing.Color.White);
			cell.CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
			cell.CellFormat.BottomBorderColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(System.Drawing.Color.White);
			cell.CellFormat.LeftBorderColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(System.Drawing.Color.White);
			cell.CellFormat.RightBorderColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(System.Drawing.Color.White);
			cell.CellFormat.TopBorderColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(System.Drawing.Color.White);
		}

		public void SetCellValue(Infragistics.Documents.Excel.WorksheetCell cell, object value)
		{
			cell.Value = value;
			Type valueType;
			valueType = value?.GetType();
			// Reformat cell
			if (value != null)
			{
				// The match is on the exact runtime type: a double such as 3.14159 shows as 3.142
				// under "0.000", while decimal, short or string values take the left-aligned
				// branch.
				if ((valueType == typeof(double)) || (valueType == typeof(float)))
				{
					cell.CellFormat.FormatString = "0.000";
					cell.CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Right;
				}
				else if ((valueType == typeof(int)) || (valueType == typeof(long)))
				{
					cell.CellFormat.FormatString = "#";
					cell.CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Right;
				}
				else
				{
					cell.CellFormat.Alignment = Infragistics.Documents.Excel.HorizontalCellAlignment.Left;
				}
			}

			cell.CellFormat.WrapText = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
			cell.CellFormat.VerticalAlignment = Infragistics.Documents.Excel.VerticalCellAlignment.Center;
		}

		public void SetColumnFormatting(Infragistics.Documents.Excel.Worksheet worksheet)
		{
			worksheet.DisplayOptions.PanesAreFrozen = true;
			// Freezing one row keeps the first row in view while the rest of the sheet scrolls.
			worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = 1;
			worksheet.DefaultColumnWidth = 5000;
		}

		protected override int getErrCode()
		{
			return errCode;
		}

		protected override string getAddErrMsg()
		{
			return strAddErrMsg;
		}

		protected override string getErrPrefix()
		{
			return strPrefix;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only when disposing is true; the finalizer path just calls the
			// base with false.
			if (disposing)
			{
				// The nested finally blocks make the base dispose and then the exception helper's
				// dispose still run if ReleaseCommand or the base throws.
				try
				{
					ReleaseCommand();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						((IDisposable)exceptionCmd).Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
