using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ZenleRex.TaxEngine2014;

namespace ZenleRex
{
	/// <summary>
	/// Talks to the NETFILE web service on a worker thread: asks the terms and conditions, and sends a
	/// NETFILE file. The service address is the setting CRAWebService (ApplicationStorage); it points
	/// at a server on this machine unless set otherwise. Answers are lines "key=value".
	/// </summary>
	public class CRAWebServiceHandler
	{
		public const string ServiceSetting = "CRAWebService";
		public const string DefaultService = "http://127.0.0.1:8417/netfile";

		public delegate void TasKCompletedEventHandler(CRAWebServiceHandler caller);
		public delegate void TaskExceptionEventHandler(string errMsg);

		public event TasKCompletedEventHandler TasKCompleted;
		public event TaskExceptionEventHandler TaskException;

		public string TermAndConditionLabel = string.Empty;
		public string TermAndConditionLinkTitle = string.Empty;
		public string TermAndConditionLinkHTTP = string.Empty;
		public string Confirmation = string.Empty;
		public string CraMessage = string.Empty;
		/// <summary>Why the service refused the file; empty when it was accepted.</summary>
		public string TransmissionException = string.Empty;

		public static string ServiceUrl
		{
			get
			{
				string url = ApplicationStorage.GetProperty(ServiceSetting);
				return string.IsNullOrEmpty(url) ? DefaultService : url.TrimEnd('/');
			}
		}

		/// <summary>Asks the terms and conditions; TasKCompleted follows with the Term* fields set.</summary>
		public static void RequestTermAndCondition(CRAWebServiceHandler handler, WorkerThread worker)
		{
			worker.Run(() => handler.Run(() =>
			{
				Dictionary<string, string> a = Parse(Send(ServiceUrl + "/terms", "GET", null));
				handler.TermAndConditionLabel = Get(a, "label");
				handler.TermAndConditionLinkTitle = Get(a, "title");
				handler.TermAndConditionLinkHTTP = Get(a, "link");
			}));
		}

		/// <summary>
		/// Sends the NETFILE file; TasKCompleted follows with Confirmation and CraMessage, or with
		/// TransmissionException when the service refused it.
		/// </summary>
		public void TransmitReturn(string fileName, bool payment, bool firstTime, string firstName, string secondName, string lastName, WorkerThread worker)
		{
			byte[] content = File.ReadAllBytes(fileName);
			string query = "?payment=" + (payment ? "1" : "0") + "&firstTime=" + (firstTime ? "1" : "0");
			if (firstTime)
				query += "&fname=" + Uri.EscapeDataString(firstName ?? string.Empty) + "&sname=" + Uri.EscapeDataString(secondName ?? string.Empty)
					+ "&lname=" + Uri.EscapeDataString(lastName ?? string.Empty);
			worker.Run(() => Run(() =>
			{
				Dictionary<string, string> a = Parse(Send(ServiceUrl + "/transmit" + query, "POST", content));
				TransmissionException = Get(a, "error");
				Confirmation = Get(a, "confirmation");
				CraMessage = Get(a, "message");
			}));
		}

		private void Run(Action request)
		{
			try
			{
				request();
			}
			catch (Exception e)
			{
				TaskExceptionEventHandler x = TaskException;
				if (x != null)
					x(e.Message);
				return;
			}
			TasKCompletedEventHandler h = TasKCompleted;
			if (h != null)
				h(this);
		}

		private static string Send(string url, string method, byte[] body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;
			request.Timeout = 30000;
			if (body != null)
			{
				request.ContentType = "application/octet-stream";
				request.ContentLength = body.Length;
				using (Stream s = request.GetRequestStream())
					s.Write(body, 0, body.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return r.ReadToEnd();
		}

		private static Dictionary<string, string> Parse(string answer)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string line in answer.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
			}
			return d;
		}

		private static string Get(Dictionary<string, string> d, string key)
		{
			string v;
			return d.TryGetValue(key, out v) ? v : string.Empty;
		}
	}
}
