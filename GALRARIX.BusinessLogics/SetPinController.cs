/*
 * Saves a PIN into settings after checking that the caller is authenticated, then sends the model
 * back to the UI as EvPutSetPin. A null or empty PIN throws ArgumentException; that case and any
 * other failure skip the reply and reach ErrorHandler, which reports the error to the UI.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using System.Threading.Tasks;

    using CommonClasses;
    using LocalStorage;
    using EventsAndModels;

    public class SetPinController : ControllerBase, IJobController
    {
        public SetPinController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            try
            {
                ModelSetPin model = this.GetModel<ModelSetPin>(oModel);

                // Authentication is checked before validation, so an unauthenticated request fails
                // even with a valid PIN.
                this.EnforceAuthenticated();

                if (string.IsNullOrEmpty(model.Pin))
                {
                    throw new ArgumentException();
                }
                else
                {
                    using (var st = new SettingsStorage())
                    {
                        // Reads the whole settings entity and writes it back, so fields other than
                        // Pin keep their values.
                        var setting = st.Get();
                        setting.Pin = model.Pin;
                        st.Set(setting);
                        Console.WriteLine("EV-BL: Save pin");
                    }
                }
                DebugDumpModelInfo(model);
                ReplyToUI<EvPutSetPin>(model);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutSetPin>(item.Parameters[0], exception);
        }
    }
}
