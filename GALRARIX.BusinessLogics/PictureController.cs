/*
 * Resolves a customer picture URL to a local file for the UI. PicturesStorage.Get returns a local
 * path for the URL, with ForceLoad passed through. That path is reduced to a file-system path and
 * returned in the model as EvPutPicture.
 */
using System.Threading.Tasks;
using EventsAndModels;
using Miretra.EventManager;
using GALRARIX.CommonClasses;
using GALRARIX.ServiceFacade;
using GALRARIX.LocalStorage;
using System;
using Miretra.Logger;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Запрос на получение картинки заказчика
	/// </summary>
	public class PictureController : ControllerBase, IJobController
	{
        protected override async Task DoWorkAsync(object[] oModel)
        {
	        ModelPicture model = GetModel<ModelPicture> (oModel);

			using (var picturesStorage = new PicturesStorage ())
			{
		        string local_picture_path = await picturesStorage.Get (model.Url, model.ForceLoad);

		        // An empty result becomes a ServerErrorException with the NoContent code, so no
		        // reply with an empty Path is sent.
		        if (BasicTypesHelper.IsNullOrEmpty (local_picture_path))
		        {
		            throw new ServerErrorException ("", ServerErrorCodes.NoContent.ToInt (), "");
		        }

		        model.Path = new Uri (local_picture_path).LocalPath;

			LogManager.AddLogRecord("EV-BL: Save picture {0} on disk to {1}", model.Url, model.Path);

		        ReplyToUI<EvPutPicture> (model);
			}
        }

		protected override void ErrorHandler(System.Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutPicture>(item.Parameters [0], exception);
        }
	}
}
