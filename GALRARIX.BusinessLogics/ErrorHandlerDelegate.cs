/*
 * Signature for handlers that take a job's exception and its queue item.
 */
using System;
namespace GALRARIX.BusinessLogics
{
	public delegate void ErrorHandlerDelegate (Exception E, JobQueueItem Item);
}
