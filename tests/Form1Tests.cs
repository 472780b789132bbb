/*
 * Runs a live Form1 through FormDriver against a loopback listener and checks what the form shows
 * and sends: its connection buttons, send and receive boxes, byte and packet counters, and its
 * repeating send loops. Each test makes its own FormDriver in a using block, so the form closes
 * and the listener stops when the test ends. Tests that need an accepted peer socket call Open
 * first, then click controls and compare what the peer reads with what the boxes show.
 * Thread.Sleep pauses and peer.Available checks confirm that no more bytes arrive after a stop.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SendTCP.Tests
{
	public class Form1Tests
	{
		[Fact]
		public void OpenKeepsTheConnectionAndCloseEndsIt()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				Assert.True(form.Enabled("btClose"));
				Assert.True(form.Enabled("btSend"));
				// Poll with 300000 microseconds (0.3 s) in read mode turns true on a closed
				// connection, so false shows the link is still open and quiet.
				Assert.False(peer.Client.Poll(300000, SelectMode.SelectRead), "the connection ended before Close");

				form.Click("btClose");
				peer.ReceiveTimeout = 5000;
				// A Read of 0 means the form's side closed the socket; the 5-second ReceiveTimeout
				// makes a connection that stays open throw instead of blocking the test.
				Assert.Equal(0, peer.GetStream().Read(new byte[1], 0, 1));
				Assert.True(form.Enabled("btOpen"));
				form.AssertLoopsStopped();

				// Reopening on the same listener checks that the form can connect again after
				// Close.
				form.Open();
				Assert.True(form.Enabled("btClose"));
			}
		}

		[Fact]
		public void OpenToAPortWithNoListenerLeavesTheFormUnconnectedAndAnswering()
		{
			using (var form = new FormDriver())
			{
				// Port 0 lets the system pick a free port; stopping the listener leaves that port
				// with nothing to accept, so the connect attempt fails.
				var unused = new TcpListener(IPAddress.Loopback, 0);
				unused.Start();
				int port = ((IPEndPoint)unused.LocalEndpoint).Port;
				unused.Stop();

				form.Connect(port);
				Assert.False(form.Enabled("btClose"));
				form.AssertLoopsStopped();
				Assert.True(form.Enabled("btOpen"));
				foreach (string button in new[] { "btSend", "btPolling", "btTimerStart" })
					Assert.False(form.Enabled(button), button);
			}
		}

		[Fact]
		public void TitleCarriesTheVersion()
		{
			using (var form = new FormDriver())
				Assert.Contains("V1.0.0", form.Ui(() => form.Form.Text));
		}

		[Fact]
		public void SendOnceInStringModeAppendsTheEndString()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				form.Click("rbCRLF");
				form.Type("txtMsg", "hello");
				form.Click("btSend");

				// "hello" plus CR LF is 7 bytes, which matches the size and total counters of 7
				// and a packet count of 1.
				Assert.Equal("hello\r\n", FormDriver.ReadAscii(peer, 7));
				Assert.Equal("hello\r\n", form.Text("txtSend"));
				Assert.Equal("7", form.Text("txtCmdSize"));
				Assert.Equal("7", form.Text("txtCmdTotal"));
				Assert.Equal("1", form.Text("txtCmdTotalPacket"));
			}
		}

		[Fact]
		public void SendOnceInBinaryModeWritesTheHexBytes()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				form.Click("rdDataBinary");
				// Switching to binary mode puts this default hex text in the message box and
				// disables the end-character panel.
				Assert.Equal("01 02 00 00 00 06 01 04 00 00 00 04", form.Text("txtMsg"));
				Assert.False(form.Enabled("panelEndChar"));

				form.Type("txtMsg", "0a ff 00");
				form.Click("btSend");
				Assert.Equal(new byte[] { 0x0A, 0xFF, 0x00 }, FormDriver.Read(peer, 3));
				// The send box shows each byte as uppercase hex followed by a space, including
				// after the last byte.
				Assert.Equal("0A FF 00 ", form.Text("txtSend"));
				Assert.Equal("3", form.Text("txtCmdTotal"));
			}
		}

		[Fact]
		public void ReceivedDataShowsAsTextOrHexWithTheResponseCounters()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				peer.GetStream().Write(Encoding.ASCII.GetBytes("hello"), 0, 5);
				form.WaitText("txtReceive", "hello");
				Assert.Equal("5", form.Text("txtRevSize"));

				form.Click("rdDataBinary");
				peer.GetStream().Write(new byte[] { 0xAB, 0x0C }, 0, 2);
				// The receive box keeps the earlier "hello" and appends the new bytes as hex; the
				// total is 5 + 2 = 7 bytes over 2 packets.
				form.WaitText("txtReceive", "helloAB 0C ");
				Assert.Equal("2", form.Text("txtRevSize"));
				Assert.Equal("7", form.Text("txtRevTotal"));
				Assert.Equal("2", form.Text("txtRevTotalPacket"));
			}
		}

		[Fact]
		public void ClearEmptiesTheBoxesAndTheCounters()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				form.Click("btSend");
				peer.GetStream().Write(new byte[] { 0x41 }, 0, 1);
				form.WaitText("txtReceive", "A");

				form.Click("btClearSend");
				Assert.Equal("", form.Text("txtSend"));
				Assert.Equal("A", form.Text("txtReceive"));

				form.Click("btSend");
				form.Click("btClear");
				Assert.Equal("", form.Text("txtSend"));
				Assert.Equal("", form.Text("txtReceive"));

				form.Click("btClearAnalysis");
				foreach (string counter in new[] { "txtCmdTotal", "txtCmdTotalPacket", "txtRevSize", "txtRevTotal", "txtRevTotalPacket" })
					Assert.Equal("0", form.Text(counter));
			}
		}

		[Fact]
		public void BoxesPastThreeThousandCharactersAreEmptied()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				// 3001 characters is one over the 3000 limit, so the counter still reports 3001
				// while the box ends up empty.
				form.Type("txtMsg", new string('a', 3001));
				form.Click("btSend");
				Assert.Equal("3001", form.Text("txtCmdTotal"));
				Assert.Equal("", form.Text("txtSend"));

				peer.GetStream().Write(new byte[3001], 0, 3001);
				form.WaitText("txtRevTotal", "3001");
				Assert.Equal("", form.Text("txtReceive"));
			}
		}

		[Fact]
		public void AFailedSendReturnsTheFormToDisconnected()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				// A linger time of zero makes Close reset the connection, and the sleep lets the
				// reset arrive so the form's next send fails.
				peer.Client.LingerState = new LingerOption(true, 0);
				peer.Close();
				Thread.Sleep(200);

				form.Click("btSend");
				Assert.True(form.Enabled("btOpen"));
				Assert.False(form.Enabled("btClose"));
				Assert.False(form.Enabled("btSend"));

				peer = form.Open();
				form.Click("btPolling");
				// Reading 6 bytes proves the polling loop is running before the peer resets the
				// connection.
				FormDriver.Read(peer, 6);
				peer.Client.LingerState = new LingerOption(true, 0);
				peer.Close();
				FormDriver.WaitFor(() => form.Enabled("btOpen"), "the polling send to fail");
				form.AssertLoopsStopped();
			}
		}

		[Fact]
		public void PollingSendsUntilStop()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				form.Click("btPolling");
				// Eighteen bytes is three copies of "string", which shows the send repeats.
				Assert.Equal("stringstringstring", FormDriver.ReadAscii(peer, 18));

				form.Click("btPollingStop");
				Assert.True(form.Ui(() => form.Find("btPolling").Visible));
				Assert.True(form.Enabled("btSend"));
				Assert.True(form.Enabled("btTimerStart"));
				Assert.NotEqual("Stop Time", form.Text("txtStopTime"));

				// The first sleep lets sends already in flight land, the read drains them, and the
				// second sleep checks that nothing new follows.
				Thread.Sleep(200);
				FormDriver.Read(peer, peer.Available);
				Thread.Sleep(300);
				Assert.Equal(0, peer.Available);

				peer.GetStream().Write(Encoding.ASCII.GetBytes("reply"), 0, 5);
				FormDriver.WaitFor(() => form.Text("txtReceive").EndsWith("reply"), "the reply");
			}
		}

		[Fact]
		public void AutoSendRepeatsOnTheTimerUntilStop()
		{
			using (var form = new FormDriver())
			{
				TcpClient peer = form.Open();
				// Setting 60000 and then 100 checks that the later interval replaces the earlier
				// one; at 60000 the 18-byte read would time out.
				form.Type("txtTimeInterval", "60000");
				form.Click("btSetTimer");

				form.Type("txtTimeInterval", "100");
				form.Click("btSetTimer");
				form.Click("btTimerStart");
				Assert.Equal("stringstringstring", FormDriver.ReadAscii(peer, 18));
				Assert.NotEqual("Start Time", form.Text("txtStartTime"));

				form.Click("btTimerStop");
				Assert.NotEqual("Stop Time", form.Text("txtStopTime"));
				Assert.True(form.Enabled("btPolling"));
				Assert.True(form.Enabled("rdDataBinary"));
				Thread.Sleep(300);
				FormDriver.Read(peer, peer.Available);
				Thread.Sleep(300);
				Assert.Equal(0, peer.Available);
			}
		}
	}
}
