/*
 * Answers a Kayako settings request by setting ChatTrialEnabled and IsTrialMode to false and then
 * throwing a ServerErrorException with code 1400. Every request therefore ends in ErrorHandler,
 * which sends that error to the UI as EvPutGetKayakoSettings.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using System.Threading.Tasks;
    using CommonClasses;
    using EventsAndModels;
    using Miretra.Logger;
    using Newtonsoft.Json.Linq;

    public class GetKayakoSettingsController : ControllerBase, IJobController
    {
        public GetKayakoSettingsController() { }


        protected override async Task DoWorkAsync(object[] oModel)
        {
            try
            {
                ModelGetKayakoSettings model = this.GetModel<ModelGetKayakoSettings>(oModel);
                model.ChatTrialEnabled = false;
                model.IsTrialMode = false;

                throw new ServerErrorException("", 1400,
                         "Эта ошибка не должна возникнуть", false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetKayakoSettings>(item.Parameters[0], exception);
        }
    }
}
