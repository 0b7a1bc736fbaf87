/*
 * Holds the settings of an RMQ rule command on the managed side: NAS file name, report location, a
 * coincident-node distance and a performance-log flag. It also holds the error code, extra message
 * and prefix, which the base class reads through the three protected overrides. Each string setter
 * rejects null or empty input by returning false and leaves the stored value untouched. The
 * overloads that take err also fill it from Module1.BuildRmqErrorMessage with a fixed code, and
 * check(ref string err) turns a nonzero result of check() into a message the same way.
 */
using System;
using TORNENO.RuleEngine.RuleEngineCommand;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedMqcCmd : ManagedRuleCommand
    {
        /// <summary>
        /// Every stored value is reset before the error prefix is set; if that step throws, the
        /// base is disposed before the exception leaves the constructor.
        /// </summary>
        public ManagedMqcCmd()
        {
            nasFileName_ = null;
            rptPath_ = null;
            rptFileName_ = null;
            coinNodeDist_ = 0;
            perfLog_ = false;
            errCode_ = 0;
            addErrMsg_ = null;
            errPrefix_ = null;

            try
            {
                errPrefix_ = "RMQ";
            }
            catch
            {
                base.Dispose(true);
                throw;
            }


        }

        string nasFileName_;
        string rptPath_;
        string rptFileName_;
        string patGrpFileName_;
        double coinNodeDist_;
        bool perfLog_;

        int errCode_;
        string addErrMsg_;
        string errPrefix_;

        /// <summary>
        /// The bool crosses to native callers as a single byte; a null or empty name keeps whatever
        /// name was stored before.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool setNasFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                GC.KeepAlive(this);
                return false;
            }

            nasFileName_ = fileName;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool setNasFile(string fileName, ref string err)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                GC.KeepAlive(this);
                // Code 1 is the code sent for an empty NAS file name, and code 2 the one sent for
                // an empty report location in setRptLoc.
                err = Module1.BuildRmqErrorMessage(1);
                GC.KeepAlive(this);
                return false;
            }

            nasFileName_ = fileName;

            return true;
        }

        public string nasFile()
        {
            return nasFileName_;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool setRptLoc(string rptLoc)
        {
            if (string.IsNullOrEmpty(rptLoc))
            {
                GC.KeepAlive(this);
                return false;
            }

            rptPath_ = rptLoc;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool setRptLoc(string rptLoc, ref string err)
        {
            if (string.IsNullOrEmpty(rptLoc))
            {
                GC.KeepAlive(this);
                err = Module1.BuildRmqErrorMessage(2);
                GC.KeepAlive(this);
                return false;
            }

            rptPath_ = rptLoc;

            return true;
        }

        public string rptLoc()
        {
            return rptPath_;
        }

        public string rptFile()
        {
            return rptFileName_;
        }

        public string patGrpFile()
        {
            return patGrpFileName_;
        }

        public double coinNodeDist()
        {
            return coinNodeDist_;
        }

        /// <summary>
        /// No range check: any double, including zero or a negative value, is stored as given.
        /// </summary>
        public void coinNodeDist(double val)
        {
            coinNodeDist_ = val;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool perfLog()
        {
            return perfLog_;
        }

        public void perfLog([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            perfLog_ = flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool check(ref string err)
        {
            // A result of 0 returns true and leaves err unchanged; any other value, e.g. 3, goes
            // unchanged to BuildRmqErrorMessage and the method returns false.
            int res = 0;

            res = check();

            if(res != 0)
            {
                err = Module1.BuildRmqErrorMessage(res);
                GC.KeepAlive(this);
                return false;
            }

            return true;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return addErrMsg_;
        }

        protected override string getErrPrefix()
        {
            return errPrefix_;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The empty try with base.Dispose(true) in its finally keeps the base disposal running
            // even if the try throws; the non-disposing path calls base.Dispose(false) instead.
            if (A_0)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
