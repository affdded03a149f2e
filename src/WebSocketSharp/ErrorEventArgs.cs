using System;

namespace WebSocketSharp {
	/// <summary>
	/// Carries the message and the optional exception for an error event.
	/// </summary>
	public class ErrorEventArgs : EventArgs {
		#region Private Fields

		private Exception _exception;
		private string    _message;

		#endregion

		#region Internal Constructors

		/// <summary>
		/// Exception is null when only a message is given.
		/// </summary>
		internal ErrorEventArgs (string message)
			: this (message, null)
		{
		}

		internal ErrorEventArgs (string message, Exception exception)
		{
			_message = message;
			_exception = exception;
		}

		#endregion

		#region Public Properties

		public Exception Exception {
			get {
				return _exception;
			}
		}

		public string Message {
			get {
				return _message;
			}
		}

		#endregion
	}
}
