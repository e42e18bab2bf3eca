/*
 * Contract for a controller: synchronous work on a parameter array, plus an error handler.
 */
using System;
namespace GALRARIX.BusinessLogics
{
	public interface IController
	{
		void DoWork(object[] parameters);

		void ErrorHandler (Exception e, JobQueueItem i);
	}
}
