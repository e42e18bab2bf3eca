using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reflection;
using Miretra.EventManager;
using Miretra.Logger;
using static Miretra.Logger.Log;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.LocalStorage;
using System.Linq;
using System.Text;
using System.Xml;
using System.Net;
using System.Net.Http;

namespace GALRARIX.BusinessLogics
{
	public class ControllerBase : IJobController
	{
		private struct ErrorInfo
		{
			public ErrorCode Code;
			public int ServerErrorCode;
			public string ServerErrorDescription;
			public string Description;
			public string ExceptionText;
			public string Message;
		}

		protected void EnforceAuthenticated()
		{
			if (BasicTypesHelper.IsNullOrEmpty(Persistents.AccessToken))
			{
				throw new NotAuthorizedException();
			}
		}

		protected virtual Task DoWorkAsync(object[] parameters)
		{
			return null;
		}

		protected virtual void ErrorHandler(Exception e, JobQueueItem i) { }



		private ErrorInfo GetErrorInfo(Exception e)
		{
			//
			// определяем код и описание ошибки
			//
			var info = new ErrorInfo
			{
				Code = ErrorCode.LibraryError,
				ServerErrorCode = 0,
				ExceptionText = e.ToString(),
				Message = e.Message,
				Description = "Внутренняя ошибка.",
				ServerErrorDescription = null
			};

			if (e is ExceptionBase)
			{
				info.Code = (e as ExceptionBase).ErrorCode;
				info.Description = (e as ExceptionBase).ErrorDescription;

				if (e is GALRARIX.CommonClasses.ServerErrorException)
				{
					info.ServerErrorCode = (e as GALRARIX.CommonClasses.ServerErrorException).ServerErrorCode;
					info.ServerErrorDescription = (e as GALRARIX.CommonClasses.ServerErrorException).ServerErrorDescription;

					if (BasicTypesHelper.IsNullOrEmpty(info.Description))
					{
						info.Description = "Ошибка сервера, код: " +
							(e as GALRARIX.CommonClasses.ServerErrorException).ServerErrorCode;
					}
					else
					{
						info.Description += ", код: " +
							(e as GALRARIX.CommonClasses.ServerErrorException).ServerErrorCode;
					}
				}
			}

			if (e is UriFormatException)
			{
				info.Code = ErrorCode.InvalidArgument;
				info.Description = "Неверная ссылка на веб-страницу.";
			}

			if (e is ArgumentException)
			{
				info.Code = ErrorCode.InvalidArgument;
				info.Description = "Внутренняя ошибка (некорректный параметр).";
			}

			if (e is ArgumentNullException)
			{
				info.Code = ErrorCode.NullArgument;
				info.Description = "Внутренняя ошибка (не задан аргумент).";
			}

			if (e is NullReferenceException)
			{
				info.Code = ErrorCode.NullArgument;
				info.Description = "Внутренняя ошибка (не задана ссылка на объект).";
			}

			if (e is System.Runtime.Serialization.SerializationException ||
				e is System.Xml.XmlException)
			{
				info.Code = ErrorCode.ServerCommunicationError;
				info.Description = "Ошибка получения данных от сервера.";
			}

			if (e is System.Net.WebException)
			{
				info.Code = ErrorCode.NetworkError;

				switch ((e as System.Net.WebException).Status)
				{
				case System.Net.WebExceptionStatus.Timeout:
					info.Code = ErrorCode.ServerTimeout;
					info.Description = "Превышено время ожидания ответа от сервера. " +
						"Пожалуйста, проверьте наличие соединения с интернетом и повторите попытку.";
					break;
				case System.Net.WebExceptionStatus.ConnectFailure:
				case System.Net.WebExceptionStatus.NameResolutionFailure:
					info.Description = "Не удается связаться с сервером, проверьте наличие соединения с интернетом.";
					break;
				default:
					info.Description = "Не удается связаться с сервером, проверьте наличие соединения с интернетом.";
					break;
				}
			}

			if (e is TimeoutException)
			{
				info.Code = ErrorCode.ServerTimeout;
				info.Description = "Превышено время ожидания события.";
			}

			if (e is GALRARIX.CommonClasses.NotAllowedInDemoException)
			{
				info.Code = ErrorCode.NotAllowedInDemo;
				info.Description = "Данная функция в демо-режиме не предусмотрена.";
			}

			if (e is System.Net.Http.HttpRequestException)
			{
				info.Code = ErrorCode.NetworkError;

				info.Description = "Не удается связаться с сервером, проверьте наличие соединения с интернетом.";
			}

			if (e is Newtonsoft.Json.JsonException)
			{
				info.Code = ErrorCode.ServerCommunicationError;
				info.Description = "Ошибка связи с сервером, данные невозможно обработать.";
			}

			if (e is System.OutOfMemoryException)
			{
				info.Code = ErrorCode.LibraryError;
				info.Description = "Недостаточно памяти.";
			}

			if (e is System.StackOverflowException)
			{
				info.Code = ErrorCode.LibraryError;
				info.Description = "Переполнение стека.";
			}
			

			// The checks above are independent ifs, not else-ifs, so the last matching type wins:
			// an ArgumentNullException also matches ArgumentException and ends as NullArgument.
			// Add new cases after any base type they derive from.
			if (e.InnerException != null && info.Code == ErrorCode.LibraryError)
			{
				// Only a result still at LibraryError is unwrapped, so a recognised wrapper keeps
				// its own code while a generic wrapper reports its innermost known cause. The
				// recursion ends when an exception has no InnerException or maps to a non-library
				// code.
				info = GetErrorInfo(e.InnerException);
			}
			else
			{
				//
				// Сюда попадаем, только если не знаем ничего определенного об ошибке, или ошибка возникла в дочернем объекте (а не в родителе)
				// Тут происходит расчет кода ошибки, если это нужно (устанавливается в true)
				//

				bool bErrorCoded = true;

				if (e is ServerErrorException)
				{
					if ((e as ServerErrorException).ServerErrorCode == ServerErrorCodes.InvalidObject.ToInt())
					{
						bErrorCoded = false;
					}
				}
				if (e is NotAllowedInDemoException)
				{
					bErrorCoded = false;
				}

				// This assignment overrides both checks above, so the hash-and-layer suffix below
				// never runs as written.
				bErrorCoded = false;

				if (bErrorCoded)
				{
					var name = e.GetType().Name;
					name = BasicTypesHelper.LastItem(name.Split('.'));
					// String.GetHashCode is not guaranteed stable across runtimes or processes, so
					// the hex tag can differ for the same exception type between runs.
					var lastHash = name.GetHashCode();

					info.Description += " (#" + lastHash.ToString("X");

					var stackTrace = e.StackTrace;
					// StackTrace can be null for an exception that was never thrown, in which case
					// Split would throw here.
					var lines = stackTrace.Split('\n');
					foreach (var line in lines)
					{
						if (line.Contains("GALRARIX."))
						{
							// The dots in this pattern are unescaped and match any character;
							// group 1 is the text between "GALRARIX" plus one character and the
							// next literal dot, which is taken as the layer name.
							var match = System.Text.RegularExpressions.Regex.Match(line, "GALRARIX.([^.]*).");
							var groups = match.Groups;
							if (groups.Count > 1)
							{
								int layerNumber = 0;
								var layerName = groups[1].Value;
								// GALRARIX.BusinessLogics.AccountBL.EditPersonalInfo
								switch (layerName.ToLowerInvariant())
								{
								case "businesslogics":
									layerNumber = 1;
									break;
								case "cache":
									layerNumber = 2;
									break;
								case "commonclasses":
									layerNumber = 3;
									break;
								case "dal":
								case "dals":
									layerNumber = 4;
									break;
								case "localstorage":
									layerNumber = 5;
									break;
								case "servicefacade":
									layerNumber = 6;
									break;
								}

								// Only the first stack line naming a GALRARIX layer is used; an
								// unlisted layer yields 0, so "Ошибка (#1A2B-1)" means a
								// BusinessLogics frame.
								info.Description += "-" + layerNumber + ")";

								break;
							}
						}
					}

					// Closes the bracket when no stack line matched, so the suffix always reads
					// "(#hash)" at minimum.
					if (!info.Description.EndsWith(")"))
					{
						info.Description += ")";
					}
				}
			}

			return info;
		}



		protected void ReplyErrorToUi<EventType>(object model, Exception e)
			where EventType : EvBase
		{
			if (e is NotAuthorizedException)
			{
				// A NotAuthorizedException clears every cache before the error is mapped and sent.
				CacheBase<SettingsStorage>.ClearAllCaches();
			}

			var info = GetErrorInfo(e);

			// With a null model the event still goes out with the error code, but nothing is
			// logged and no header is written.
			if (model != null)
			{
				LogManager.AddLogRecord("EV-BL: ERROR: " + e, LogLevel.INFO);
				SetModelErrorCode(model, info);
			}

			// SetSuccessCode is false so the error header just written into the model is not
			// overwritten with a success code.
			ReplyToUI<EventType>(model, ((int)info.Code), false);
		}

		private void CreateModelResponseHeader(object model)
		{
			// ищем в модели поле "ResponseHeader" и, если его там нет - добавляем его туда
			try
			{
				// Only public fields are scanned; a ResponseHeader exposed as a property is not
				// found and no header is created.
				var members = model.GetType().GetFields();

				foreach (var member in members)
				{
					if (member.FieldType == typeof(EventsAndModels.ResponseHeader))
					{
						// мы его таки нашли, его тип - EventsAndModels.ResponseHeader.
						// Просто подстраховался, а то мало ли в какой-нибудь класс свойство ResponseHeader воткнут, а оно окажется не
						// того типа?

						var header = (EventsAndModels.ResponseHeader)member.GetValue(model);

						if (header == null)
						{
							header = new ResponseHeader();
							member.SetValue(model, header);
						}

						// Only the first field of type ResponseHeader is filled.
						break;
					}
				}
			}
			catch
			{
				// можно было спрограммировать это все и без исключений, но ладно
			}
		}

		protected ModelType GetModel<ModelType>(object[] parameters)
		{
			// Assumes the model is the first argument; an empty array throws
			// IndexOutOfRangeException and a mismatched type throws InvalidCastException.
			var model = (ModelType)parameters[0];
			CreateModelResponseHeader(model);
			return model;
		}

		protected bool ModelCached(RequestHeader hdr)
		{
			return hdr != null && hdr.fromCache == true;
		}

		protected void ReplyToUI<EvType>(object Parameter, int ErrorCode = 0, bool SetSuccessCode = true) 
			where EvType : EvBase
		{
			SendReplyEvent(typeof(EvType), Parameter, ErrorCode, SetSuccessCode);
		}

		/// <summary>
		/// For callers that name no event type: the reply is the EvPut event whose constructor takes
		/// this model's type (every model has exactly one).
		/// </summary>
		protected void ReplyToUI(object Parameter, int ErrorCode = 0, bool SetSuccessCode = true)
		{
			var evType = replyEventTypes.GetOrAdd(Parameter.GetType(), modelType =>
				typeof(EvPutInit).Assembly.GetTypes().First(t => t.Name.StartsWith("EvPut") &&
					t.GetConstructor(new[] { typeof(object), typeof(int), typeof(int), modelType }) != null));

			SendReplyEvent(evType, Parameter, ErrorCode, SetSuccessCode);
		}

		/// <summary>The reply event type of each model type, found once.</summary>
		private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type> replyEventTypes =
			new System.Collections.Concurrent.ConcurrentDictionary<Type, Type>();

		private void SendReplyEvent(Type EvType, object Parameter, int ErrorCode, bool SetSuccessCode)
		{
			//
			// if SetSuccessCode is true then we are sure this object (thsi->Parameter) is a subclass of 'resulting' EventModel,
			// so we know it has ResponseHeader and may set it
			//

			if (SetSuccessCode)
			{
				SetModelErrorCode(Parameter);
			}

			// EvType must have a public constructor taking these four arguments in this order, or
			// CreateInstance throws at run time.
			var ev = (EvBase)Activator.CreateInstance(
				EvType,
				new object[] { null, ErrorCode, GetHashCode(), Parameter });

			LogManager.AddLogRecord("EV-BL: Sending event of type " + ev.GetType().Name, LogLevel.INFO);
			EvOperator.Instance.AddEvent(ev, false);
		}

		protected string SerializeParameter(object param)
		{
			if (param == null)
			{
				return "(null)";
			}

			//
			// what do we except to see here? A child object of class RequestBase or ModelBase. 
			// Please note this method works also for basic types, like strings and ints.
			//
			var sb = new StringBuilder();

			// Compared against lower-cased field names, so any casing of "RequestId" is skipped.
			var ignoreList = new List<string>(new string[] {
				"requestid"
			});
			sb.Append(param.GetType().Name + ":");
			var fields = param.GetType().GetFields().ToArray();
			foreach (var field in fields)
			{
				if (ignoreList.Contains(field.Name.ToLower()))
				{
					continue;
				}

				var val = field.GetValue(param);

				if (val == null)
				{
					sb.Append(field.Name + "=(null);");
				}
				else if (field.FieldType == typeof(EventsAndModels.RequestHeader))
				{
					// The nested header is serialized without its field name, prefixed by its own
					// type name.
					sb.Append(SerializeParameter(val));
				}
				else if (field.FieldType.IsArray)
				{
					var array = (Array)val;
					// Only the first dimension is walked, and elements are written without the
					// field name.
					for (int j = 0; j < array.GetLength(0); j++)
					{
						sb.Append(array.GetValue(j) + ",");
					}
					sb.Append(";");
				}
				else
				{
					// это примитивное значение (или, по крайней мере, метод ToString класса, которому принадлежит val, отдаст что-то сдмысловое)
					sb.Append(field.Name + "=" + val + ";");
				}
			}

			return sb.ToString();
		}

		protected string SerializeParameters(object[] parameters)
		{
			var sb = new StringBuilder();
			foreach (object param in parameters)
			{
				sb.Append(SerializeParameter(param));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every argument is scanned because the one carrying a RequestHeader may not be first; the
		/// first argument with a non-null header supplies ViewId.
		/// </summary>
		private JobModelInfo GetModelInfo(object[] args)
		{
			//
			// 1. МЫ ОБЯЗАТЕЛЬНО ДОЛЖНЫ перебрать все параметры вызовет (args), одного параметра может не хватить!!!
			// 2. каждый класс запроса (RequestXXXX), максимум - RequestBase, содержит параметер ViewId, который был когда-то отправлен от Android
			// 3. в GALRARIX.BusinessLogics.JobController.GetModelInfo определяется тип вызова, путем обращения к параметру ViewId того параметра,
			//    который найдется первым, когда будет сделан перебор.
			//

			foreach (var a in args)
			{
				// проинадлежится ли каждый объект чему-то, имеющему поле ViewId? ViewId есть у всех объектов, наследованных от RequestBase...
				// но не обязательно наследовать от RequestBase!!!

				if (a == null)
				{
					continue;
				}

				try
				{
					var members = a.GetType().GetFields();

					foreach (var member in members)
					{
						if (member.FieldType == typeof(EventsAndModels.RequestHeader))
						{
							//
							// нашли то, что нам подходит!
							// вот это - гарантия: ей-богу, метод может отправить наверх что угодно, но сюда попадет только что-то с заголовком
							//

							var hdr = (EventsAndModels.RequestHeader)member.GetValue(a);
							if (hdr == null)
							{
								// A null header ends the search in this argument only; the next
								// argument is still checked.
								break;
							}

							return new JobModelInfo
							{
								ViewId = hdr.viewID,
								RequestParams = SerializeParameter(a)
							};
						}
					}
				}
				catch
				{
					// можно было спрограммировать это все и без исключений, но ладно
				}
			}

			// ViewId 0 marks that no argument carried a request header.
			return new JobModelInfo { ViewId = 0 };
		}

		/// <summary>
		/// The default ErrorInfo has Code zero and null texts, which is what a success reply writes
		/// into the header.
		/// </summary>
		private void SetModelErrorCode(object model, ErrorInfo info = new ErrorInfo())
		{
			// ищем в модели поле "ResponseHeader" и, если его там нет - добавляем его туда
			try
			{
				var members = model.GetType().GetFields();

				foreach (var member in members)
				{
					if (member.FieldType == typeof(ResponseHeader))
					{
						var header = (ResponseHeader)member.GetValue(model);

						if (header == null)
						{
							header = new ResponseHeader();
							member.SetValue(model, header);
						}

						header.errorCode = info.Code.ToInt();
						header.errorDescription = info.Description;
						header.ExceptionMessage = info.Message;
						header.ServerErrorCode = info.ServerErrorCode;
						header.ServerErrorDescription = info.ServerErrorDescription;
						break;
					}
				}
			}
			catch
			{
			}
		}








		public virtual JobQueueItem GetWorkItem(params object[] args)
		{
			// ModelInfo is computed once here, when the item is created, not when it runs.
			var jobItem = new JobQueueItem(DoWorkAsync, ErrorHandler, args)
			{
				ModelInfo = GetModelInfo(args)
			};

			return jobItem;
		}









		protected void DebugDumpModelInfo(object Model)
		{
		}



		protected bool DemoMode()
		{
			return SqliteConnectionPool.DemoMode;
		}
	}
}
