/*
 * Resolves the Kayako user once per process. It reads whether chat is enabled for the firm
 * account, looks up a user by the last login name in settings, creates one when none exists and
 * chat is enabled, stores the id in KayakoSettingsStorage and makes it current. The static isSet
 * flag makes later calls return at once after the first success. Any failure, including a missing
 * user on an account without chat, surfaces as a ServerErrorException with code 1400 and leaves
 * isSet false, so the next call tries again.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using Miretra.Logger;

    using GALRARIX.CommonClasses;
    using GALRARIX.LocalStorage;
    using KayakoRestApi.Core.Users;
    using Kayako;
    public class KayakoUsersController
    {
        public static bool isSet = false;

        public KayakoUsersController() { }

        public static void SetKayakoSettings()
        {
            if (isSet)
                return;

            try
            {
                var km = new KayakoManager();
                
                Console.WriteLine("****?paid****");
                bool paid;

                    var firmResult = FirmAccountInfoController.GetFirmAccountInfo(true);
                 
                    // Decides whether a missing user may be created below.
                    paid = firmResult.Result.ChatEnabled;

                    Console.WriteLine("****?register****");
                    SettingsEntity settings;
                    using (var st = new SettingsStorage())
                    {
                        settings = st.Get();
                    }
                        string name = settings.LastLoginName;
                        Console.WriteLine("****Last login name****" + name);
                    // The initial 1 is always overwritten by the lookup result.
                    int kayakoUserId = 1;
                       kayakoUserId = km.GetUser(name);

                    // -1 is the value this code treats as "no such user".
                    if (kayakoUserId == -1)
                    {
                        Console.WriteLine("Kayako user not found");
                        if (!paid)
                        {
                            Console.WriteLine("Not register trial user");
                            throw new ServerErrorException(
                                "",
                                1400,
                                "Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.",
                                false);
                        }

                        // The login name is passed for all three arguments.
                        kayakoUserId = km.CreateUser(name, name, name);
                    }
                Console.WriteLine("***** saving name " + kayakoUserId);
                    using (var st = new KayakoSettingsStorage())
                    {
                        st.Set(kayakoUserId);
                    }
                    km.SetCurrentUser(kayakoUserId);
                    isSet = true;


            }
            catch (Exception ex)
            {
                Console.WriteLine("Kayako settings error: " + ex.Message);
                // Only the original message is printed; callers always see the generic code 1400
                // error, including the one thrown for an account without chat.
                throw new ServerErrorException(
                    "",
                    1400,
                    "Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.",
                    false);
            }
        }
    }
}
