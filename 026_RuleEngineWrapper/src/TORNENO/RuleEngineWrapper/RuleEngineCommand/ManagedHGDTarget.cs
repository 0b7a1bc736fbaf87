/*
 * Holds a native HGDTargetCommand pointer and error state that the three getErr overrides expose
 * to ManagedRuleCommand. It disposes in the same order as ManagedElementAttribute: release the
 * command, then the base, then the exception helper.
 */
using System;
using System.Runtime.ExceptionServices;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
	public partial class ManagedHGDTarget : ManagedRuleCommand
	{
		private unsafe TORNENO.RuleEngine.RuleEngineCommand.HGDTargetCommand* HGDTargetCmd;
		private readonly TORNENO.RuleEngineWrapper.Exception.RuleEngineException exceptionCmd;
		private int errCode;
		private float AEToAPDist;
		private int midHoldID;
		private string strPrefix;
		private string strAddErrMsg;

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
			// Each later step sits in a finally, so it still runs if an earlier one throws; with
			// disposing false, only the base is called.
			if (disposing)
			{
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
