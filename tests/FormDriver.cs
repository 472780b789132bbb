using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SendTCP.Tests
{
	/// <summary>
	/// Runs the real Form1 on a UI thread of its own, as Program does, with a TcpListener on
	/// 127.0.0.1 standing in for the device. Every call into the form has a time limit.
	/// </summary>
	public sealed class FormDriver : IDisposable
	{
		public readonly Form1 Form = new Form1();
		public readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
		readonly LineCounter log = new LineCounter();

		public FormDriver()
		{
			Console.SetOut(log);
			Listener.Start();
			var loaded = new ManualResetEventSlim();
			Form.Shown += delegate { loaded.Set(); };
			var ui = new Thread(() => Application.Run(Form)) { IsBackground = true };
			ui.Start();
			Assert.True(loaded.Wait(10000), "form did not start");
		}

		public int Port { get { return ((IPEndPoint)Listener.LocalEndpoint).Port; } }

		public T Ui<T>(Func<T> f)
		{
			IAsyncResult call = Form.BeginInvoke(f);
			Assert.True(call.AsyncWaitHandle.WaitOne(5000), "form did not answer");
			return (T)Form.EndInvoke(call);
		}

		/// <summary>Finds a control by its Name; call it inside Ui.</summary>
		public Control Find(string name)
		{
			return Form.Controls.Find(name, true)[0];
		}

		public string Text(string name) { return Ui(() => Find(name).Text); }
		public bool Enabled(string name) { return Ui(() => Find(name).Enabled); }
		public void Type(string name, string text) { Ui(() => Find(name).Text = text); }

		public void Click(string name)
		{
			Ui(() =>
			{
				Control c = Find(name);
				if (c is RadioButton) ((RadioButton)c).PerformClick(); else ((IButtonControl)c).PerformClick();
				return 0;
			});
		}

		/// <summary>Types 127.0.0.1 and the port into the address boxes and presses Open.</summary>
		public void Connect(int port)
		{
			Type("txtIP", "127.0.0.1");
			Type("txtPort", port.ToString());
			Click("btOpen");
		}

		/// <summary>Opens the connection to the listener and returns the accepted peer.</summary>
		public TcpClient Open()
		{
			var accept = Listener.AcceptTcpClientAsync();
			Connect(Port);
			Assert.True(accept.Wait(5000), "peer was not connected");
			return accept.Result;
		}

		/// <summary>
		/// The receive loop logs a line every pass, and so does a polling loop that fails to send:
		/// asserts that no line comes any more.
		/// </summary>
		public void AssertLoopsStopped()
		{
			Thread.Sleep(200);
			int lines = log.Lines;
			Thread.Sleep(300);
			Assert.Equal(lines, log.Lines);
		}

		public static void WaitFor(Func<bool> condition, string what)
		{
			var sw = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(sw.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
				Thread.Sleep(20);
			}
		}

		public void WaitText(string name, string text)
		{
			WaitFor(() => Text(name) == text, name + " = " + text);
		}

		public static byte[] Read(TcpClient peer, int count)
		{
			WaitFor(() => peer.Available >= count, count + " bytes at the peer");
			var data = new byte[count];
			Assert.Equal(count, peer.GetStream().Read(data, 0, count));
			return data;
		}

		public static string ReadAscii(TcpClient peer, int count)
		{
			return Encoding.ASCII.GetString(Read(peer, count));
		}

		public void Dispose()
		{
			try { Form.BeginInvoke(new MethodInvoker(Form.Close)); } catch (InvalidOperationException) { }
			Listener.Stop();
		}

		/// <summary>Counts the program's console lines and keeps none of them.</summary>
		sealed class LineCounter : TextWriter
		{
			public volatile int Lines;
			public override Encoding Encoding { get { return Encoding.ASCII; } }
			public override void WriteLine(string value) { Lines++; }
		}
	}
}
