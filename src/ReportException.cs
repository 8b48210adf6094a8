using System;
using System.Runtime.Serialization;

namespace Melmedex.ReportUtility.Interop
{
    using Melmedex.Utilities.Sdk;

    /// <summary>
    /// This class exposes the report methods required for the class ReportException.
    /// </summary>
    [Published]
    public class ReportException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportException"/> class.
        /// </summary>
        public ReportException()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ReportException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ReportException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public ReportException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
