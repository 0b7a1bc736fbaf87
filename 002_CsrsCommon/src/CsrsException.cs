/*
 * Defines an exception type whose shown text is its own m_message, taken from an error-code
 * lookup, a formatted string or an inner exception, not the base message. Its methods report that
 * text: Log writes it with the stack trace to an ILoggerFacade taken from
 * CsrsApplicationContext.CurrentContainer and cached in a field, and Display queues an error
 * dialog on the WPF dispatcher. LogAndDisplay and Handle do both, logging first.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using Csrs.Interfaces;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;

namespace Csrs.Common
{
    [Serializable]
    public class CsrsException : Exception
    {
        /// <summary>
        /// Slots are Message, StackTrace and m_additionalErrorMessage; StackTrace is null until the
        /// exception is thrown, and null arguments format as empty text.
        /// </summary>
        private const String ErrorFormat = "Error message : {0}, Stack Trace : {1}, Additional Error Message: {2}";
        private const String ApplicationName = "CSR FEA";
        /// <summary>
        /// Resolved on first use by Log or LogandDisplayMsg, then reused by later calls on the same
        /// instance.
        /// </summary>
        private ILoggerFacade m_loggerFacade;
        private string m_message;
        private string m_additionalErrorMessage;
        public CsrsException()
        {
        }

        /// <summary>
        /// The shown text comes from the code lookup, while message goes to the base and is kept
        /// apart for the log only.
        /// </summary>
        public CsrsException(string ErrorCode, String message = null) : base(message)
        {
            this.m_message = ErrorMessageKeys.GetErrorName(ErrorCode);
            this.m_additionalErrorMessage = message;
        }

        /// <summary>
        /// m_message is chosen in order: the looked-up ErrorCode if given, else message, else the
        /// inner exception's message; with message and ErrorCode both null it becomes
        /// innerException.Message.
        /// </summary>
        public CsrsException(Exception innerException, String message = null, String ErrorCode = null)
            : base(message != null ? message : innerException.Message, innerException)
        {
            this.m_message = string.IsNullOrEmpty(ErrorCode) ? message : ErrorMessageKeys.GetErrorName(ErrorCode);
            if (String.IsNullOrEmpty(this.m_message))
            {
                this.m_message = innerException.Message;
            }
        }

        /// <summary>
        /// Constructor that creates the message with format and args
        /// 
        /// </summary>
        /// <param name="format">Message format</param>
        /// <param name="args">Arguments to place in the format</param>
        public CsrsException(String format, params Object[] args)
            : base(String.Format(format, args))
        {
            this.m_message = String.Format(format, args);
        }

        public CsrsException(String format, Exception innerException, params Object[] args)
            : base(String.Format(format, args), innerException)
        {
            this.m_message = String.Format(format, args);
        }

        /// <summary>
        /// this is for deserializing the messages
        /// </summary>
        protected CsrsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// After the parameterless or deserializing constructor m_message is null, so this returns
        /// null.
        /// </summary>
        public override string Message
        {
            get { return m_message; }
        }

        public void Log()
        {
            if (m_loggerFacade == null)
            {
                m_loggerFacade = CsrsApplicationContext.CurrentContainer.Resolve<ILoggerFacade>();
            }

            m_loggerFacade.Log(string.Format(ErrorFormat, this.Message, this.StackTrace, this.m_additionalErrorMessage), Category.Exception, Priority.High);
        }

        public void Log(Category ExpType)
        {
            if (m_loggerFacade == null)
            {
                m_loggerFacade = CsrsApplicationContext.CurrentContainer.Resolve<ILoggerFacade>();
            }

            m_loggerFacade.Log(string.Format(ErrorFormat, this.Message, this.StackTrace, this.m_additionalErrorMessage), ExpType, Priority.High);
        }

        public void Display()
        {
            if (!string.IsNullOrEmpty(m_message))
            {
                // BeginInvoke queues the dialog and returns at once, so callers on worker threads
                // need not wait; the dialog service is resolved on the dispatcher thread when it
                // runs.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () => { var dialogService =CsrsApplicationContext.CurrentContainer.Resolve<IDialogService>();
                            dialogService.Show(ApplicationName, m_message, MessageBoxButton.OK, MessageBoxImage.Error); }
                        ));
            }
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless overload below; both show the
        /// default caption.
        /// </summary>
        public void LogAndDisplay(string strCaption= ApplicationName)
        {
            LogandDisplayMsg(strCaption);
        }
        public void LogAndDisplay()
        {
            LogandDisplayMsg(ApplicationName);
        }

        /// <summary>
        /// Logging always happens, even when m_message is empty; only the dialog is skipped then.
        /// </summary>
        private void LogandDisplayMsg(string strCaption = ApplicationName)
        {
            if (m_loggerFacade == null)
            {
                m_loggerFacade = CsrsApplicationContext.CurrentContainer.Resolve<ILoggerFacade>();
            }

            m_loggerFacade.Log(string.Format(ErrorFormat, this.Message, this.StackTrace, this.m_additionalErrorMessage), Category.Exception, Priority.High);

            if (!string.IsNullOrEmpty(m_message))
            {
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () => { var dialogService = CsrsApplicationContext.CurrentContainer.Resolve<IDialogService>();
                            dialogService.Show(strCaption, this.m_message, MessageBoxButton.OK, MessageBoxImage.Error); }
                        ));
            }
        }

        /// <summary>
        /// Returns only m_message, without the type name or stack trace the base method would add,
        /// and may return null.
        /// </summary>
        public override string ToString()
        {
            return this.m_message;
        }
    
        /// <summary>Handles the exception as the screens do: logs it and shows it.</summary>
        public void Handle()
        {
            LogAndDisplay();
        }
}
}
