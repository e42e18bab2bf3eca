using System;
using System.Threading.Tasks;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// One request waiting in the JobQueue: the controller's work procedure, its error handler and
	/// the arguments (Parameters[0] is the model the UI sent).
	/// </summary>
	public class JobQueueItem
	{
		private readonly WorkerProcDelegate _worker;
		private readonly ErrorHandlerDelegate _errorHandler;

		public JobQueueItem(WorkerProcDelegate worker, ErrorHandlerDelegate errorHandler, object[] parameters)
		{
			_worker = worker;
			_errorHandler = errorHandler;
			Parameters = parameters;
		}

		public object[] Parameters { get; private set; }

		/// <summary>
		/// Cancelable items are dropped when their form is cancelled; login, logout and init set
		/// this to false.
		/// </summary>
		public bool Cancelable { get; set; } = true;

		public JobModelInfo ModelInfo { get; set; }

		/// <summary>
		/// Null until the item has run (or has been answered without running).
		/// </summary>
		public DateTime? FinishedDate { get; set; }

		/// <summary>
		/// Set by JobQueue.CancelJob; an item cancelled before it starts never runs.
		/// </summary>
		public bool Canceled { get; set; }

		/// <summary>
		/// Runs the work procedure with Parameters; any exception goes to the error handler.
		/// </summary>
		public async Task Run()
		{
			try
			{
				if (!Canceled)
				{
					var task = _worker(Parameters);
					if (task != null)
					{
						await task;
					}
				}
			}
			catch (Exception e)
			{
				_errorHandler(e, this);
			}
			finally
			{
				FinishedDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Answers the request with the error without running the work procedure.
		/// </summary>
		public void ErrorNoExecution(Exception e)
		{
			_errorHandler(e, this);
			FinishedDate = DateTime.Now;
		}
	}
}
