/*
 * Collects validation failures: it starts valid with an empty message, and each WithErrors call
 * appends a message and marks the result failed for good.
 */
using System;

namespace Entities.Helpers
{
    public class ValidationResult
    {
        private bool _isOk = true;

        private string _messages = string.Empty;

        public bool IsOk
        {
            get{ return _isOk; }
        }

        public string Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// Null or empty text throws ArgumentNullException; otherwise each message gets a newline
        /// in front, so once any error is added the Messages string always begins with a line
        /// break.
        /// </summary>
        public void WithErrors(string messages)
        {
            if (string.IsNullOrEmpty(messages))
            {
                throw new ArgumentNullException("messages");
            }

            _messages += Environment.NewLine + messages;
            _isOk = false;
        }
    }
}
