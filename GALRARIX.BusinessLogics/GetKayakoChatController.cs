/*
 * Serves chat-post requests for one ticket. It pages posts from local storage first, fetches any
 * shortfall from the Kayako server, caches what it fetched and replies to the UI separately for
 * stored and server results. A text filter skips storage and searches every server post instead.
 * The first page request (startReq 0) seeds the static count from the stored chat size and starts
 * the shared timer, whose CheckNewPosts callback fetches posts added on the server, stores them
 * and replies; stopTimer -1 disposes the timer. count, timer and lockObject are static and shared
 * by all instances, and each server fetch-and-save runs under lockObject.
 */
namespace GALRARIX.BusinessLogics
{
    using System.Threading.Tasks;
    using CommonClasses;
    using GALRARIX.LocalStorage;
    using System.Collections.Generic;
    using BusinessLogics;
    using EventsAndModels;
    using Kayako;
    using KayakoRestApi.Core.Tickets;
    using System;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using Miretra.Logger;
    public class GetKayakoChatController : ControllerBase, IJobController
    {
        private KayakoManager km;
        /// <summary>
        /// Static, so every instance shares one timer; a request with startReq 0 disposes it and
        /// starts a new one.
        /// </summary>
        private static volatile Timer timer;
        /// <summary>
        /// Post count the polling baseline is measured against. The first page request seeds it
        /// from the stored chat size, and the callback sets it after each fetch; while it is 0,
        /// DoWorkAsync applies no position shift.
        /// </summary>
        private static volatile int count;
        /// <summary>
        /// Tick interval in milliseconds (20000 is 20 s), also used as the re-arm period in the
        /// callback's finally block.
        /// </summary>
        private static volatile int pollPeriod = 20000;
        private static object lockObject = new object();
        /// <summary>
        /// The default handler turns any exception it receives into a ServerErrorException with
        /// code 1203; MyHandler raises it for unhandled exceptions in the AppDomain.
        /// </summary>
        public static event Action<Exception> Error = e => { throw new ServerErrorException("", 1203, "Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", false); };

        public GetKayakoChatController()
        {
        }

        private void CheckNewPosts(object state)
        {
            // The state is the oModel array given when the timer was created, so the model below
            // is the request that started polling and supplies its chatId.
            object[] parameters = (object[])state;
            try
            {
                Console.WriteLine("**timer callback**");
        
                // Stops further ticks while this one talks to the server, so slow calls cannot
                // pile up; the finally block re-arms the timer.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
               
                this.EnforceAuthenticated();
    
                this.km = new KayakoManager();

                ModelGetKayakoChat model = this.GetModel<ModelGetKayakoChat>(parameters);

                int serverCount = this.km.GetTicketPostsCount(model.chatId);

                // Equal counts mean nothing new. The return still runs the finally block, so
                // polling continues.
                if (serverCount == count)
                {
                    return;
                }

                lock (lockObject)
                {
                    // Fetches only the difference from position 0, e.g. count 10 and serverCount 13
                    // fetches 3 posts starting at 0.
                    List<KayakoPost> newPosts = this.GetPostsFromServer(model.chatId, 0, serverCount - count);
                
                    // SaveOrUpdate removes already stored posts from newPosts in place, so the
                    // reply carries only posts stored just now.
                    this.SaveOrUpdate(newPosts, model.chatId);
                    // Has no effect if the chat has no local record.
                    this.SetLocalChatSize(model.chatId, serverCount);
                    count = serverCount;
                    this.Reply(model, newPosts, true);
                }
            }
            catch (Exception)
            {
                // Runs on a timer thread, where the job queue's ErrorHandler does not catch it and
                // a throw would end the process, so the error is sent to the UI from here.
                ReplyErrorToUi<EvPutGetKayakoChat>(parameters[0], new ServerErrorException("", 1202, "Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", false));
            }
            finally
            {
           
                timer.Change(pollPeriod, pollPeriod);
           
            }
         }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            try
            {
                Console.WriteLine("***get settings controller***");
                // Returns at once after a first success; otherwise it resolves the Kayako user and
                // throws ServerErrorException 1400 on failure, which propagates to ErrorHandler.
                KayakoUsersController.SetKayakoSettings();

                try
                {
                    // Removed first, so the handler stays attached once however many requests come.
                    AppDomain.CurrentDomain.UnhandledException -= MyHandler;
                    AppDomain.CurrentDomain.UnhandledException += MyHandler;
                    this.km = new KayakoManager();
                  
                    var kresult = new List<KayakoPost>();
                 
                    var model = this.GetModel<ModelGetKayakoChat>(oModel);
                   
                    // A count of 0 or less becomes the default page size of 20.
                    if (model.countReq <= 0)
                    {
                        model.countReq = 20;
                    }

                    // The filter path replies with fromServer true and returns, so storage, paging
                    // and the timer are not touched.
                    if (!string.IsNullOrEmpty(model.TextFilter))
                    {
                        kresult = this.GetForFilter(model.chatId, model.TextFilter);
                        this.Reply(model, kresult, true);
                        return;
                    }

                    // 0 marks a page request and -1 a stop request; any other value, without a
                    // filter, produces no reply.
                    if (model.stopTimer == 0)
                    {
                        if (model.startReq == 0)
                        {
                            // Only the first page reseeds count, so later pages keep the baseline
                            // the callback maintains.
                            count = this.GetLocalChatSize(model.chatId);
                        }

                        kresult = this.GetPostsFromStorage(model.chatId, model.startReq, model.countReq);

                        string sub = null;

                        // When no local posts exist, sub stays null, and that makes the server
                        // branch below fetch the subject from the ticket.
                        if (kresult.Any())
                        {
                            sub = this.GetChatSubjectForChat(model.chatId);
                            model.ChatSubject = sub;

                            this.Reply(model, kresult, false);
                          
                        }

                        // A short local page is topped up from the server, so a request can
                        // produce two replies.
                        if (model.countReq > kresult.Count)
                        {
                            lock (lockObject)
                            {
                                if (sub == null)
                                {
                                    var ticket = this.km.GetTicket(model.chatId);
                                    model.ChatSubject = this.km.Descreen(ticket?.Subject);
                                }

                                int newcount = this.km.GetTicketPostsCount(model.chatId);
                                // da counts posts added on the server since count was taken;
                                // CheckNewPosts reads new posts from position 0, so later
                                // positions shift by that many. Example: startReq 20, countReq 20,
                                // 15 local posts, count 40, server 43 gives da 3, reqcount 5 and
                                // startpos 38.
                                int da = count == 0 ? 0 : newcount - count;
                                int reqcount = model.countReq - kresult.Count;
                                int startpos = model.startReq + kresult.Count + da;
                                kresult = this.GetPostsFromServer(model.chatId, startpos, reqcount);
                                // Posts that are already stored are dropped from kresult here, so
                                // this reply lists only newly saved posts and may be empty.
                                this.SaveOrUpdate(kresult, model.chatId);
                                this.Reply(model, kresult, true);
                            }
                        }

                        // Polling is started only by the first page request, with state set to the
                        // original oModel; the first tick is due only once the field holds the new
                        // timer, since the callback re-arms it through the field.
                        if (model.startReq == 0)
                        {
                            Console.WriteLine("***Timer created***");
                            // The timer is static, so this replaces any earlier one and only the
                            // latest chat is polled.
                            timer?.Dispose();
                            timer = new Timer(this.CheckNewPosts, oModel, Timeout.Infinite, pollPeriod);
                            // Due time 0 makes the first check run immediately.
                            timer.Change(0, pollPeriod);
                        }
                    }
            
                    if (model.stopTimer == -1)
                    {
                        // Not under lockObject: a running callback may be waiting for it.
                        {
                            Console.WriteLine("***Timer dispose***");
                            // Disposing with a wait handle and blocking on it makes sure no
                            // callback is still running once this returns; a timer already
                            // disposed (or none) signals nothing, so there is nothing to wait for.
                            using (WaitHandle handle = new AutoResetEvent(false))
                                if (timer != null && timer.Dispose(handle))
                                    handle.WaitOne();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Miretra.Logger.LogManager.AddLogRecord("Get kayako posts error" + ex, Miretra.Logger.Log.LogLevel.ERROR);
                    Console.WriteLine("Get Kayako chat error: " + ex.Message);
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string GetChatSubjectForChat(int chatId)
        {
            using (var st = new ChatStorage())
            {
                var eChat = st.Get(chatId);
                return eChat == null ? null : eChat.Subject;
            }
        }

        /// <summary>
        /// Returns 0 when the chat has no local record, which leaves count at 0, so da is 0.
        /// </summary>
        private int GetLocalChatSize(int chatId)
        {
            using (var st = new ChatStorage())
            {
                var eChat = st.Get(chatId);
                return eChat != null ? eChat.PostsCount : 0;
            }
        }

        private void SetLocalChatSize(int chatId, int count)
        {
            using (var st = new ChatStorage())
            {
                var eChat = st.Get(chatId);
                if (eChat != null)
                {
                    eChat.PostsCount = count;
                    st.Update(eChat);
                }
            }
        }

        private List<KayakoPost> GetPostsFromStorage(int chatId, int start, int count)
        {
            List<PostEntity> ePosts;
            using (var st = new PostStorage())
            {
                ePosts = st.GetRange(chatId, start, count);
            }
            // Returning early avoids querying attachment storage with an empty id list.
            if (!ePosts.Any())
            {
                return new List<KayakoPost>();
            }

            int[] postIds = ePosts.Select(p => p.PostId).ToArray();
            List<AttachmentEntity> attachments;
            using (var st = new AttachmentStorage())
            {
                attachments = st.GetAll(postIds);
            }

            // Attachments are matched to their post by PostId.
            return ePosts.Select(p => p.ToKayakoPost(attachments.Where(a => a.PostId == p.PostId))).ToList();
        }

        /// <summary>
        /// Loads every post of the ticket from the server and filters by text. Attachments are
        /// downloaded only for matching posts, and nothing is written to PostStorage.
        /// </summary>
        private List<KayakoPost> GetForFilter(int chatId, string text)
        {
            var kposts = this.km.GetTicketPosts(chatId).Select(p => this.GetKayakoPost(p, chatId)).ToList();
            kposts = FilterHelper.FilterKayakoPostsByTextFilter(kposts, text);
            var attachments = this.GetAttachmentsFromServer(chatId, kposts.Select(m => m.Id));
            kposts.ForEach(m => m.Attachments.AddRange(attachments.Where(a => a.PostId == m.Id)));
            return kposts;
        }

        private List<KayakoPost> GetPostsFromServer(int chatId, int start, int count)
        {
            TicketPostCollection posts = this.km.GetTicketPosts(chatId, start, count);
            // The attachment list is not requested when no post reports attachments.
            var attachments = posts.All(p => !p.HasAttachments) ? new List<KayakoAttachment>() : this.GetAttachmentsFromServer(chatId, posts.Select(p => p.Id));
            var kposts = posts.Select(p => this.GetKayakoPost(p, chatId)).ToList();
            kposts.ForEach(p => p.Attachments.AddRange(attachments.Where(a => a.PostId == p.Id)));
            return kposts;
        }

        private List<KayakoAttachment> GetAttachmentsFromServer(int chatId, IEnumerable<int> postIds)
        {
            var attachments = new List<KayakoAttachment>();
            // Lists all attachments of the ticket, keeps those whose post is in postIds, then
            // downloads each kept one separately and writes it to its temp file.
            var ticketAttachments = this.km.GetAttachments(chatId).Where(a => postIds.Contains(a.TicketPostId)).ToList();
            ticketAttachments.ForEach(a =>
            {
                var attachment = this.GetKayakoAttachment(a);
                SaveAttachment(attachment, this.km.GetAttachment(a.TicketId, a.Id).Contents);
                attachments.Add(attachment);

            });
            return attachments;
        }

        /// <summary>
        /// Existing posts are never updated: posts already stored are removed from the caller's
        /// list, the rest are added, then the attachments of the remaining posts are stored.
        /// </summary>
        private void SaveOrUpdate(List<KayakoPost> posts, int chatId)
        {
            using (var st = new PostStorage())
            {
                var saved = st.GetAll(posts.Select(p => p.Id));
                if (saved.Any())
                {
                    posts.RemoveAll(p => saved.Any(s => s.PostId == p.Id));
                }

                st.AddAll(posts.Select(p => PostEntity.Create(p, chatId)));
            }

            using (var st = new AttachmentStorage())
            {
                // Only attachments of newly added posts remain, because the list was trimmed
                // above.
                var attachs = posts.SelectMany(p => p.Attachments);
                st.AddAll(attachs.Select(a => AttachmentEntity.Create(a, chatId)));
            }
        }

        /// <summary>
        /// Decodes the base64 content and writes the bytes to the local path in URL, replacing any
        /// existing file; content that is not valid base64 raises FormatException.
        /// </summary>
        public static void SaveAttachment(KayakoAttachment attachment, string content)
        {
            using (var file = new FileStream(attachment.URL, FileMode.Create))
            {
                file.Write(Convert.FromBase64String(content), 0, Convert.FromBase64String(content).Length);
                file.Flush();
            }
        }

        /// <summary>
        /// Builds the file name from the hash of the id joined with the file name, for example id 5
        /// and "a.jpg" hashes "5a.jpg", and always appends ".png" whatever the file type.
        /// </summary>
        public static string NameGenarator(TicketAttachment attachment)
        {
            var id = attachment.Id;
            return (id.ToString() + attachment.FileName).GetHashCode() + ".png";
        }

        private KayakoPost GetKayakoPost(TicketPost post, int ticketId)
        {
            return new KayakoPost
            {
                Id = post.Id,
                CreatorId = post.UserId,
                CreatorFullName = post.FullName,
                Content = this.km.Descreen(post.Contents),
                Date = this.km.FromUnixTime(post.Dateline),
                isAnswer = this.km.isPoster(post.UserId, ticketId),
                Attachments = new List<KayakoAttachment>()
            };
        }

        /// <summary>
        /// URL is a local path in the temp folder, the same path SaveAttachment writes to.
        /// </summary>
        private KayakoAttachment GetKayakoAttachment(TicketAttachment attachment)
        {
            return new KayakoAttachment
            {
                FileType = attachment.FileType,
                PostId = attachment.TicketPostId,
                URL = Path.Combine(Path.GetTempPath(), NameGenarator(attachment))
            };
        }

        /// <summary>
        /// fromServer tells the UI whether the items came from local storage (false) or the server
        /// (true).
        /// </summary>
        private void Reply(ModelGetKayakoChat model, List<KayakoPost> messages, bool fromServer)
        {
            model.responseHeader.DataChanged = false;
            model.Count = messages.Count;
            model.Items = messages;
            model.FromServer = fromServer;
            this.DebugDumpModelInfo(model);
            this.ReplyToUI<EvPutGetKayakoChat>(model);
        }

        private static void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            var e = (Exception)args.ExceptionObject;
            Error(e);
        }

        /// <summary>
        /// Exceptions escaping DoWorkAsync go to the UI as EvPutGetKayakoChat for the request's
        /// first parameter.
        /// </summary>
        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetKayakoChat>(item.Parameters[0], exception);
        }

        /// <summary>
        /// Sends one ping with a 32-byte buffer and a 1000 ms timeout, and returns true only when
        /// the reply status is Success.
        /// </summary>
        private bool CheckInternetConnection()
        {
            Ping ping = new Ping();
            string host = "google.com";
            byte[] buffer = new byte[32];
            int timeout = 1000;
            PingOptions pingOptions = new PingOptions();
            PingReply reply = ping.Send(host, timeout, buffer, pingOptions);
         
            return reply.Status == IPStatus.Success;
        }
    }
}
