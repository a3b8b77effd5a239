using System;
using System.Linq;
using System.Text;
using log4net;

namespace MibeVio.Database
{
    /// <summary>	Database business logical entity exceptions. </summary>
    public class BLEDatabaseException : Exception
    {
        #region Private fields
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private string messageId;
        private string message;
        #endregion


        /// <summary>	Constructor given exception identifier. </summary>
        ///
        ///	<param name="messageId">	Identifier for the message. </param>
        public BLEDatabaseException(string messageId)
        {
            this.messageId = messageId;
            message        = GetString(this.messageId);
            log.ErrorFormat("Exception:{0}", message);
        }

        ///	<summary>	Constructor given exception identifier, arguments to raise an exception with argument formatting. </summary>
        ///
        ///	<param name="messageId">	Identifier for the message. </param>
        ///	<param name="args">			The arguments of the message. </param>
        public BLEDatabaseException(string messageId, params object[] args)
            : this(messageId, args, null)
        {
            // The chained constructor has already logged the formatted message, so this logs the
            // raw id a second time.
            log.ErrorFormat("Exception:{0}", messageId);
        }

        ///	<summary>	Constructor given exception identifier, arguments to raise an exception with argument formatting, and an additional informational parameter. </summary>
        ///
        ///	<param name="messageId">	Identifier for the message. </param>
        ///	<param name="args">			The arguments of the message. </param>
        ///	<param name="_message">   	The exception message string to format. </param>
        public BLEDatabaseException(string messageId, object[] args, string _message)
        {
            this.messageId = messageId;
            string tmp     = GetString(this.messageId);
            // The resource text is used as the format string, so its placeholders must match args
            // or String.Format throws.
            message        = String.Format(tmp, args);
            if (_message != null)
                message    = message + " " + _message;
            log.ErrorFormat("Exception:{0}", message);
        }

        ///	<summary>	Constructor given an inner exception whose message is taken over. </summary>
        public BLEDatabaseException(Exception e)
        {
             // This constructor leaves messageId null and does not log.
             message = e.Message;
        }

        ///	<summary>	Translate the exception message from id to the message text. </summary>
        private string GetString(string id)
        {
            __BLEDatabaseExceptions list = new __BLEDatabaseExceptions();
            if (list != null)
            {

                string tmp = list.GetString(id);
                if ((tmp != null) && (tmp.Length > 0))
                    return tmp;
            }
            // When no text exists for the id, the id itself becomes the message.
            return id;
        }

        /// <summary>	The message text. </summary>
        public override string Message
        {
            get { return this.message; }
        }

        /// <summary>	The message identifier. </summary>
        public string MessageId
        {
            get { return this.messageId; }
        }

        /// <summary>	Source of the exception. </summary>
        public override string Source
        {
            // Source is resolved from the "source" resource entry and falls back to the literal
            // "source".
            get { return GetString("source"); }
        }
    }
}
