/*
 * Signature for asynchronous work that takes any number of object arguments and returns a Task.
 */
using System.Threading.Tasks;

namespace GALRARIX.BusinessLogics
{
	public delegate Task WorkerProcDelegate (params object[] args);
}
