/*
 * Contract for building a job queue item from any number of arguments.
 */
namespace GALRARIX.BusinessLogics
{
	public interface IJobController
	{
		JobQueueItem GetWorkItem (params object[] args);
	}
}
