using System;
#pragma warning disable 1591

namespace ValviVik.PrireZa.BOL
{
	/// <summary>
	/// Event arguments class for the GetData event of the ReportDataSource class.
	/// </summary>
	public class GetDataEventArgs : EventArgs
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetDataEventArgs()
		{
			// Handled starts false and becomes true only when a handler assigns DataSource, even
			// if it assigns null.
			_dataSource = null;
			Handled = false;
		}

		public bool Handled { get; protected set;}
		public object DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				// Assigning DataSource is what marks the event handled, so callers can tell "no
				// handler" from "handler returned null".
				_dataSource = value;
				Handled = true;
			}
		}
		private object _dataSource;
	}

	public class EditCommandEventArgs : EventArgs
	{
		public EditCommandEventArgs(EditCommandType type)
			: this(type, null)
		{
		}

		public EditCommandEventArgs(EditCommandType type, object target)
		{
			// Both the command type and Target are kept.
			_commandType = type;
			_target = target;
			Handled = false;
		}

		public EditCommandType CommandType { get { return _commandType; } }
		private EditCommandType _commandType;
		public object Target { get { return _target; } }
		private object _target;
		public bool Handled { get; set; }
	}

	public class GetDataFilterEventArgs : EventArgs
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GetDataFilterEventArgs()
		{
			_filter = string.Empty;
			Handled = false;
		}

		public bool Handled { get; protected set; }
		public string Filter
		{
			get
			{
				return _filter;
			}
			set
			{
				// Assigning Filter marks the event handled, so an empty filter set by a handler
				// still counts.
				_filter = value;
				Handled = true;
			}
		}
		private string _filter;
	}
}
