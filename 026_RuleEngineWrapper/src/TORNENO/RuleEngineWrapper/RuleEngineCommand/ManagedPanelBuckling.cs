/*
 * Wraps a native buckling command behind the managed rule-command base. setData pushes tank
 * boundaries, ship data, frames and the model type into it in that order, and returns 0. The error
 * code, extra message and prefix fields feed the base class through the protected overrides.
 * SetModelType and SetExportIntermediatePanelBucklingVerificationfiles each forward one value to
 * the command behind the BuckCmd pointer.
 */
using System;
using System.Windows;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using TORNENO.RuleEngine.Buckling;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
	public partial class ManagedPanelBuckling : ManagedRuleCommand
	{
		/// <summary>
		/// Callback func to fix stiffeners properties after buckling.
		/// </summary>
		public StiffenerPropertiesDelegate stfcallback;

		private unsafe RuleEngine.RuleEngineCommand.BucklingCommand* BuckCmd = null;
		private readonly RuleEngineException exceptionCmd = null;
		
		private int errCode = 0;
		private string strPrefix;
		private string strAddErrMsg;

		private TORNENO.RuleEngine.Buckling.panelBucklingPrc @var = null;
		public unsafe void SetModelType()
		{
            // A gross model is sent as 1 and any other model as 0, as the byte the native setter
            // takes.
            var bIsGross = ModelManager.GetActive_ImportFEModelInfoModel().IsGrossModel.Value;

            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetModelType((byte)(bIsGross ? 1 : 0), BuckCmd);
            GC.KeepAlive(this);
		}


		public unsafe void SetExportIntermediatePanelBucklingVerificationfiles([MarshalAs(UnmanagedType.U1)] bool bWriteIntermediateFiles)
		{
			TORNENO.RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetExportIntermediatePanelBucklingVerificationfiles(BuckCmd, bWriteIntermediateFiles);
			GC.KeepAlive(this);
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

		/// <summary>
		/// Set Necessary Data for Buckling Command.
		/// </summary>
		private int setData()
		{
			GetTankBoundary();
			setShipData();
			setFrames();
			SetModelType();

            return 0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Nested finally blocks order the cleanup: the native command is destroyed first, then
			// the base, then exceptionCmd, and each later step still runs if an earlier one
			// throws.
			if (A_0)
			{
				try
				{
					DestroyBucklingCommand();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						exceptionCmd.Dispose();
					}
				}
			}
			else
				base.Dispose(false);
		}

		/// <summary>
		/// Every size and section value besides the scalars is a raw float pointer, so both the
		/// callback and the code calling it need an unsafe context.
		/// </summary>
		public unsafe delegate void StiffenerPropertiesDelegate(float* stfParam, string ProfileName, float StfCor, float bEff, float pltThickness, float PltCor, float* Ix, float* Znet_PI, float* Znet_SI, float* As, float* Aw, float* Wna);
	}
}
