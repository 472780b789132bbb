/*
 * A Windows Forms client that connects over TCP to the address and port typed in, sends a message
 * either as ASCII text with an optional line ending or as bytes parsed from hex, and shows what
 * was sent and received with byte and packet counts. A message goes out once per Send click, on
 * each tick of timerSend, or repeatedly in a polling loop, and all three paths run on the UI
 * thread and share bCmd and sCmd. Received data is read by AddReceive, a loop queued after a
 * successful Open that keeps the window responsive through DoEvents. A failed write in either send
 * method closes the connection and returns the buttons to the disconnected state. The counters
 * keep growing until the analysis Clear button resets them.
 */
using System;
using System.Net;
using System.Drawing;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace SendTCP
{
	/// <summary>
	/// Form1 does the Modbus packet sent with TCP/IP mode.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelEndChar;
		private System.Windows.Forms.Panel panelDataMode;
		private System.Windows.Forms.Panel panelTimer;
		private System.Windows.Forms.Panel panelAnalysis;

		private System.Windows.Forms.Button btClearAnalysis;
		private System.Windows.Forms.TextBox txtRevTotalPacket;
		private System.Windows.Forms.TextBox txtRevTotal;
		private System.Windows.Forms.TextBox txtRevSize;
		private System.Windows.Forms.TextBox txtCmdTotalPacket;
		private System.Windows.Forms.TextBox txtCmdTotal;
		private System.Windows.Forms.TextBox txtCmdSize;
		private System.Windows.Forms.Label labRevTotalPacket;
		private System.Windows.Forms.Label labRevTotal;
		private System.Windows.Forms.Label labRevSize;
		private System.Windows.Forms.Label labReceive;
		private System.Windows.Forms.Label labCmdTotalPacket;
		private System.Windows.Forms.Label labCmdTotal;
		private System.Windows.Forms.Label labCmdSize;
		private System.Windows.Forms.Label labCommand;

		private System.Windows.Forms.TextBox txtStopTime;
		private System.Windows.Forms.TextBox txtStartTime;
		private System.Windows.Forms.Label labStopTime;
		private System.Windows.Forms.Label labStartTime;

		private System.Windows.Forms.RadioButton rdDataString;
		private System.Windows.Forms.RadioButton rdDataBinary;

		private System.Windows.Forms.Button btSend;
		private System.Windows.Forms.Button btPolling;
		private System.Windows.Forms.Button btPollingStop;
		private System.Windows.Forms.TextBox txtMsg;

		private System.Windows.Forms.Button btClear;
		private System.Windows.Forms.Button btClearSend;
		private System.Windows.Forms.TextBox txtSend;

		private System.Windows.Forms.Button btTimerStop;
		private System.Windows.Forms.Button btTimerStart;
		private System.Windows.Forms.Button btSetTimer;
		private System.Windows.Forms.TextBox txtTimeInterval;
		private System.Windows.Forms.Label labAutoSend;
	
		private System.Windows.Forms.RadioButton rbLF;
		private System.Windows.Forms.RadioButton rbCRLF;
		private System.Windows.Forms.RadioButton rbCR;
		private System.Windows.Forms.RadioButton rbLFCR;
		private System.Windows.Forms.RadioButton rbNone;
		private System.Windows.Forms.Label labEndChar;

		private System.Windows.Forms.TextBox txtReceive;
		private System.Windows.Forms.Label labStatus;

		private System.Windows.Forms.TextBox txtIP;
		private System.Windows.Forms.Label labIP;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.Label labPort;
		private System.Windows.Forms.Button btOpen;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.Timer timerSend;

		/// <summary>
		/// Set by btOpen_Click. The stream is used by both send methods and by AddReceive, and is
		/// closed by btClose_Click or by a failed write.
		/// </summary>
		private System.Net.Sockets.TcpClient winconClient; 
		private System.Net.Sockets.NetworkStream winconNetStream;

		/// <summary>
		/// Timer and polling reuse the bCmd and sCmd prepared when they started, so edits to txtMsg
		/// made while they run are not sent.
		/// </summary>
		private byte[] bCmd;

		private static string Version ="V1.0.0  2007/12/20";

		/// <summary>
		/// Closes the TCP client as well when the form is disposed while a connection is open.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			if( disposing && winconClient != null )
			{
				winconClient.Close();
			}
			base.Dispose( disposing );
		}


#region Windows 窗體產生器產生的程式碼
		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAnalysis = new System.Windows.Forms.Panel();
			this.btClearAnalysis = new System.Windows.Forms.Button();
			this.txtRevTotalPacket = new System.Windows.Forms.TextBox();
			this.txtRevTotal = new System.Windows.Forms.TextBox();
			this.txtRevSize = new System.Windows.Forms.TextBox();
			this.txtCmdTotalPacket = new System.Windows.Forms.TextBox();
			this.txtCmdTotal = new System.Windows.Forms.TextBox();
			this.txtCmdSize = new System.Windows.Forms.TextBox();
			this.labRevTotalPacket = new System.Windows.Forms.Label();
			this.labRevTotal = new System.Windows.Forms.Label();
			this.labRevSize = new System.Windows.Forms.Label();
			this.labReceive = new System.Windows.Forms.Label();
			this.labCmdTotalPacket = new System.Windows.Forms.Label();
			this.labCmdTotal = new System.Windows.Forms.Label();
			this.labCmdSize = new System.Windows.Forms.Label();
			this.labCommand = new System.Windows.Forms.Label();
			this.txtStopTime = new System.Windows.Forms.TextBox();
			this.txtStartTime = new System.Windows.Forms.TextBox();
			this.labStopTime = new System.Windows.Forms.Label();
			this.labStartTime = new System.Windows.Forms.Label();
			this.panelDataMode = new System.Windows.Forms.Panel();
			this.rdDataString = new System.Windows.Forms.RadioButton();
			this.rdDataBinary = new System.Windows.Forms.RadioButton();
			this.btSend = new System.Windows.Forms.Button();
			this.btPolling = new System.Windows.Forms.Button();
			this.btPollingStop = new System.Windows.Forms.Button();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.btClear = new System.Windows.Forms.Button();
			this.btClearSend = new System.Windows.Forms.Button();
			this.txtSend = new System.Windows.Forms.TextBox();
			this.panelTimer = new System.Windows.Forms.Panel();
			this.btTimerStop = new System.Windows.Forms.Button();
			this.btTimerStart = new System.Windows.Forms.Button();
			this.btSetTimer = new System.Windows.Forms.Button();
			this.txtTimeInterval = new System.Windows.Forms.TextBox();
			this.labAutoSend = new System.Windows.Forms.Label();
			this.panelEndChar = new System.Windows.Forms.Panel();
			this.rbLF = new System.Windows.Forms.RadioButton();
			this.rbCRLF = new System.Windows.Forms.RadioButton();
			this.rbCR = new System.Windows.Forms.RadioButton();
			this.rbLFCR = new System.Windows.Forms.RadioButton();
			this.rbNone = new System.Windows.Forms.RadioButton();
			this.labEndChar = new System.Windows.Forms.Label();
			this.txtReceive = new System.Windows.Forms.TextBox();
			this.labStatus = new System.Windows.Forms.Label();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.labIP = new System.Windows.Forms.Label();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.labPort = new System.Windows.Forms.Label();
			this.btOpen = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.timerSend = new System.Windows.Forms.Timer();
			this.panelAnalysis.SuspendLayout();
			this.panelDataMode.SuspendLayout();
			this.panelTimer.SuspendLayout();
			this.panelEndChar.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelAnalysis
			// 
			this.panelAnalysis.BackColor = System.Drawing.Color.FromArgb(192, 224, 255);
			this.panelAnalysis.Controls.Add(this.btClearAnalysis);
			this.panelAnalysis.Controls.Add(this.txtRevTotalPacket);
			this.panelAnalysis.Controls.Add(this.txtRevTotal);
			this.panelAnalysis.Controls.Add(this.txtRevSize);
			this.panelAnalysis.Controls.Add(this.txtCmdTotalPacket);
			this.panelAnalysis.Controls.Add(this.txtCmdTotal);
			this.panelAnalysis.Controls.Add(this.txtCmdSize);
			this.panelAnalysis.Controls.Add(this.labRevTotalPacket);
			this.panelAnalysis.Controls.Add(this.labRevTotal);
			this.panelAnalysis.Controls.Add(this.labRevSize);
			this.panelAnalysis.Controls.Add(this.labReceive);
			this.panelAnalysis.Controls.Add(this.labCmdTotalPacket);
			this.panelAnalysis.Controls.Add(this.labCmdTotal);
			this.panelAnalysis.Controls.Add(this.labCmdSize);
			this.panelAnalysis.Controls.Add(this.labCommand);
			this.panelAnalysis.Location = new System.Drawing.Point(6, 82);
			this.panelAnalysis.Name = "panelAnalysis";
			this.panelAnalysis.Size = new System.Drawing.Size(394, 104);
			// 
			// btClearAnalysis
			// 
			this.btClearAnalysis.Font = new System.Drawing.Font("Arial", 8F);
			this.btClearAnalysis.Location = new System.Drawing.Point(328, 80);
			this.btClearAnalysis.Name = "btClearAnalysis";
			this.btClearAnalysis.Size = new System.Drawing.Size(52, 19);
			this.btClearAnalysis.TabIndex = 22;
			this.btClearAnalysis.Text = "Clear";
			this.btClearAnalysis.Click += new System.EventHandler(this.btClearAnalysis_Click);
			// 
			// txtRevTotalPacket
			// 
			this.txtRevTotalPacket.Font = new System.Drawing.Font("Arial", 8F);
			this.txtRevTotalPacket.Location = new System.Drawing.Point(328, 59);
			this.txtRevTotalPacket.Name = "txtRevTotalPacket";
			this.txtRevTotalPacket.Size = new System.Drawing.Size(49, 19);
			this.txtRevTotalPacket.TabIndex = 21;
			this.txtRevTotalPacket.Text = "0";
			// 
			// txtRevTotal
			// 
			this.txtRevTotal.Font = new System.Drawing.Font("Arial", 8F);
			this.txtRevTotal.Location = new System.Drawing.Point(328, 38);
			this.txtRevTotal.Name = "txtRevTotal";
			this.txtRevTotal.Size = new System.Drawing.Size(49, 19);
			this.txtRevTotal.TabIndex = 20;
			this.txtRevTotal.Text = "0";
			// 
			// txtRevSize
			// 
			this.txtRevSize.Font = new System.Drawing.Font("Arial", 8F);
			this.txtRevSize.Location = new System.Drawing.Point(328, 17);
			this.txtRevSize.Name = "txtRevSize";
			this.txtRevSize.Size = new System.Drawing.Size(49, 19);
			this.txtRevSize.TabIndex = 19;
			this.txtRevSize.Text = "0";
			// 
			// txtCmdTotalPacket
			// 
			this.txtCmdTotalPacket.Font = new System.Drawing.Font("Arial", 8F);
			this.txtCmdTotalPacket.Location = new System.Drawing.Point(139, 59);
			this.txtCmdTotalPacket.Name = "txtCmdTotalPacket";
			this.txtCmdTotalPacket.Size = new System.Drawing.Size(49, 19);
			this.txtCmdTotalPacket.TabIndex = 18;
			this.txtCmdTotalPacket.Text = "0";
			// 
			// txtCmdTotal
			// 
			this.txtCmdTotal.Font = new System.Drawing.Font("Arial", 8F);
			this.txtCmdTotal.Location = new System.Drawing.Point(139, 38);
			this.txtCmdTotal.Name = "txtCmdTotal";
			this.txtCmdTotal.Size = new System.Drawing.Size(49, 19);
			this.txtCmdTotal.TabIndex = 17;
			this.txtCmdTotal.Text = "0";
			// 
			// txtCmdSize
			// 
			this.txtCmdSize.Font = new System.Drawing.Font("Arial", 8F);
			this.txtCmdSize.Location = new System.Drawing.Point(139, 17);
			this.txtCmdSize.Name = "txtCmdSize";
			this.txtCmdSize.Size = new System.Drawing.Size(49, 19);
			this.txtCmdSize.TabIndex = 16;
			this.txtCmdSize.Text = "0";
			// 
			// labRevTotalPacket
			// 
			this.labRevTotalPacket.Font = new System.Drawing.Font("Arial", 8F);
			this.labRevTotalPacket.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labRevTotalPacket.Location = new System.Drawing.Point(193, 61);
			this.labRevTotalPacket.Name = "labRevTotalPacket";
			this.labRevTotalPacket.Size = new System.Drawing.Size(140, 12);
			this.labRevTotalPacket.Text = "Packet Quantity received";
			// 
			// labRevTotal
			// 
			this.labRevTotal.Font = new System.Drawing.Font("Arial", 8F);
			this.labRevTotal.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labRevTotal.Location = new System.Drawing.Point(192, 39);
			this.labRevTotal.Name = "labRevTotal";
			this.labRevTotal.Size = new System.Drawing.Size(140, 12);
			this.labRevTotal.Text = "Total Packet Bytes";
			// 
			// labRevSize
			// 
			this.labRevSize.Font = new System.Drawing.Font("Arial", 8F);
			this.labRevSize.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labRevSize.Location = new System.Drawing.Point(192, 17);
			this.labRevSize.Name = "labRevSize";
			this.labRevSize.Size = new System.Drawing.Size(140, 12);
			this.labRevSize.Text = "Current Packet Size (bytes)";
			// 
			// labReceive
			// 
			this.labReceive.Font = new System.Drawing.Font("Arial", 8F);
			this.labReceive.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labReceive.Location = new System.Drawing.Point(192, 2);
			this.labReceive.Name = "labReceive";
			this.labReceive.Size = new System.Drawing.Size(62, 12);
			this.labReceive.Text = "Responses";
			// 
			// labCmdTotalPacket
			// 
			this.labCmdTotalPacket.Font = new System.Drawing.Font("Arial", 8F);
			this.labCmdTotalPacket.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labCmdTotalPacket.Location = new System.Drawing.Point(3, 61);
			this.labCmdTotalPacket.Name = "labCmdTotalPacket";
			this.labCmdTotalPacket.Size = new System.Drawing.Size(140, 12);
			this.labCmdTotalPacket.Text = "Packet Quantity send";
			// 
			// labCmdTotal
			// 
			this.labCmdTotal.Font = new System.Drawing.Font("Arial", 8F);
			this.labCmdTotal.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labCmdTotal.Location = new System.Drawing.Point(2, 39);
			this.labCmdTotal.Name = "labCmdTotal";
			this.labCmdTotal.Size = new System.Drawing.Size(140, 12);
			this.labCmdTotal.Text = "Total Packet Bytes";
			// 
			// labCmdSize
			// 
			this.labCmdSize.Font = new System.Drawing.Font("Arial", 8F);
			this.labCmdSize.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labCmdSize.Location = new System.Drawing.Point(2, 17);
			this.labCmdSize.Name = "labCmdSize";
			this.labCmdSize.Size = new System.Drawing.Size(140, 12);
			this.labCmdSize.Text = "Current Packet Size (bytes)";
			// 
			// labCommand
			// 
			this.labCommand.Font = new System.Drawing.Font("Arial", 8F);
			this.labCommand.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labCommand.Location = new System.Drawing.Point(2, 2);
			this.labCommand.Name = "labCommand";
			this.labCommand.Size = new System.Drawing.Size(62, 12);
			this.labCommand.Text = "Commands";
			// 
			// txtStopTime
			// 
			this.txtStopTime.Font = new System.Drawing.Font("Arial", 8F);
			this.txtStopTime.Location = new System.Drawing.Point(466, 167);
			this.txtStopTime.Name = "txtStopTime";
			this.txtStopTime.Size = new System.Drawing.Size(141, 19);
			this.txtStopTime.TabIndex = 31;
			this.txtStopTime.Text = "Stop Time";
			// 
			// txtStartTime
			// 
			this.txtStartTime.Font = new System.Drawing.Font("Arial", 8F);
			this.txtStartTime.Location = new System.Drawing.Point(466, 147);
			this.txtStartTime.Name = "txtStartTime";
			this.txtStartTime.Size = new System.Drawing.Size(141, 19);
			this.txtStartTime.TabIndex = 30;
			this.txtStartTime.Text = "Start Time";
			// 
			// labStopTime
			// 
			this.labStopTime.Font = new System.Drawing.Font("Arial", 8F);
			this.labStopTime.Location = new System.Drawing.Point(406, 171);
			this.labStopTime.Name = "labStopTime";
			this.labStopTime.Size = new System.Drawing.Size(57, 15);
			this.labStopTime.Text = "Stop Time";
			// 
			// labStartTime
			// 
			this.labStartTime.Font = new System.Drawing.Font("Arial", 8F);
			this.labStartTime.Location = new System.Drawing.Point(407, 151);
			this.labStartTime.Name = "labStartTime";
			this.labStartTime.Size = new System.Drawing.Size(57, 15);
			this.labStartTime.Text = "Start Time";
			// 
			// panelDataMode
			// 
			this.panelDataMode.Controls.Add(this.rdDataString);
			this.panelDataMode.Controls.Add(this.rdDataBinary);
			this.panelDataMode.Controls.Add(this.btSend);
			this.panelDataMode.Controls.Add(this.btPolling);
			this.panelDataMode.Controls.Add(this.btPollingStop);
			this.panelDataMode.Location = new System.Drawing.Point(407, 69);
			this.panelDataMode.Name = "panelDataMode";
			this.panelDataMode.Size = new System.Drawing.Size(202, 25);
			// 
			// rdDataString
			// 
			this.rdDataString.Checked = true;
			this.rdDataString.Font = new System.Drawing.Font("Arial", 8F);
			this.rdDataString.Location = new System.Drawing.Point(56, 6);
			this.rdDataString.Name = "rdDataString";
			this.rdDataString.Size = new System.Drawing.Size(50, 15);
			this.rdDataString.TabIndex = 1;
			this.rdDataString.Text = "String";
			this.rdDataString.CheckedChanged += new System.EventHandler(this.rdDataString_CheckedChanged);
			// 
			// rdDataBinary
			// 
			this.rdDataBinary.Font = new System.Drawing.Font("Arial", 8F);
			this.rdDataBinary.Location = new System.Drawing.Point(3, 6);
			this.rdDataBinary.Name = "rdDataBinary";
			this.rdDataBinary.Size = new System.Drawing.Size(70, 15);
			this.rdDataBinary.TabIndex = 0;
			this.rdDataBinary.Text = "Binary";
			this.rdDataBinary.CheckedChanged += new System.EventHandler(this.rdDataBinary_CheckedChanged);
			// 
			// btSend
			// 
			this.btSend.Enabled = false;
			this.btSend.Font = new System.Drawing.Font("Arial", 8F);
			this.btSend.Location = new System.Drawing.Point(107, 1);
			this.btSend.Name = "btSend";
			this.btSend.Size = new System.Drawing.Size(39, 22);
			this.btSend.TabIndex = 10;
			this.btSend.Text = "Send";
			this.btSend.Click += new System.EventHandler(this.btSend_Click);
			// 
			// btPolling
			// 
			this.btPolling.Enabled = false;
			this.btPolling.Font = new System.Drawing.Font("Arial", 8F);
			this.btPolling.Location = new System.Drawing.Point(159, 1);
			this.btPolling.Name = "btPolling";
			this.btPolling.Size = new System.Drawing.Size(40, 22);
			this.btPolling.TabIndex = 11;
			this.btPolling.Text = "Polling";
			this.btPolling.Click += new System.EventHandler(this.btPolling_Click);
			// 
			// btPollingStop
			// 
			this.btPollingStop.Enabled = false;
			this.btPollingStop.Font = new System.Drawing.Font("Arial", 8F);
			this.btPollingStop.Location = new System.Drawing.Point(159, 1);
			this.btPollingStop.Name = "btPollingStop";
			this.btPollingStop.Size = new System.Drawing.Size(40, 22);
			this.btPollingStop.TabIndex = 20;
			this.btPollingStop.Text = "Stop";
			this.btPollingStop.Click += new System.EventHandler(this.btPollingStop_Click);
			// 
			// txtMsg
			// 
			this.txtMsg.Font = new System.Drawing.Font("Arial", 8F);
			this.txtMsg.Location = new System.Drawing.Point(407, 48);
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.Size = new System.Drawing.Size(200, 19);
			this.txtMsg.TabIndex = 29;
			this.txtMsg.Text = "string";
			// 
			// btClear
			// 
			this.btClear.Font = new System.Drawing.Font("Tahoma", 8F);
			this.btClear.Location = new System.Drawing.Point(554, 379);
			this.btClear.Name = "btClear";
			this.btClear.Size = new System.Drawing.Size(55, 22);
			this.btClear.TabIndex = 28;
			this.btClear.Text = "Clear";
			this.btClear.Click += new System.EventHandler(this.btClear_Click);
			// 
			// btClearSend
			// 
			this.btClearSend.Font = new System.Drawing.Font("Tahoma", 8F);
			this.btClearSend.Location = new System.Drawing.Point(248, 379);
			this.btClearSend.Name = "btClearSend";
			this.btClearSend.Size = new System.Drawing.Size(55, 22);
			this.btClearSend.TabIndex = 27;
			this.btClearSend.Text = "Clear";
			this.btClearSend.Click += new System.EventHandler(this.btClearSend_Click);
			// 
			// txtSend
			// 
			this.txtSend.Font = new System.Drawing.Font("Arial", 8F);
			this.txtSend.Location = new System.Drawing.Point(6, 192);
			this.txtSend.Multiline = true;
			this.txtSend.Name = "txtSend";
			this.txtSend.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtSend.Size = new System.Drawing.Size(297, 182);
			this.txtSend.TabIndex = 25;
			this.txtSend.TextChanged += new System.EventHandler(this.txtSend_TextChanged);
			// 
			// panelTimer
			// 
			this.panelTimer.Controls.Add(this.btTimerStop);
			this.panelTimer.Controls.Add(this.btTimerStart);
			this.panelTimer.Controls.Add(this.btSetTimer);
			this.panelTimer.Controls.Add(this.txtTimeInterval);
			this.panelTimer.Controls.Add(this.labAutoSend);
			this.panelTimer.Location = new System.Drawing.Point(407, 96);
			this.panelTimer.Name = "panelTimer";
			this.panelTimer.Size = new System.Drawing.Size(202, 50);
			// 
			// btTimerStop
			// 
			this.btTimerStop.Enabled = false;
			this.btTimerStop.Font = new System.Drawing.Font("Arial", 8F);
			this.btTimerStop.Location = new System.Drawing.Point(92, 24);
			this.btTimerStop.Name = "btTimerStop";
			this.btTimerStop.Size = new System.Drawing.Size(49, 22);
			this.btTimerStop.TabIndex = 9;
			this.btTimerStop.Text = "Stop";
			this.btTimerStop.Click += new System.EventHandler(this.btTimerStop_Click);
			// 
			// btTimerStart
			// 
			this.btTimerStart.Enabled = false;
			this.btTimerStart.Font = new System.Drawing.Font("Arial", 8F);
			this.btTimerStart.Location = new System.Drawing.Point(34, 24);
			this.btTimerStart.Name = "btTimerStart";
			this.btTimerStart.Size = new System.Drawing.Size(52, 22);
			this.btTimerStart.TabIndex = 8;
			this.btTimerStart.Text = "Start";
			this.btTimerStart.Click += new System.EventHandler(this.btTimerStart_Click);
			// 
			// btSetTimer
			// 
			this.btSetTimer.Font = new System.Drawing.Font("Arial", 8F);
			this.btSetTimer.Location = new System.Drawing.Point(147, 24);
			this.btSetTimer.Name = "btSetTimer";
			this.btSetTimer.Size = new System.Drawing.Size(49, 22);
			this.btSetTimer.TabIndex = 7;
			this.btSetTimer.Text = "Set";
			this.btSetTimer.Click += new System.EventHandler(this.btSetTimer_Click);
			// 
			// txtTimeInterval
			// 
			this.txtTimeInterval.Font = new System.Drawing.Font("Arial", 8F);
			this.txtTimeInterval.Location = new System.Drawing.Point(147, 3);
			this.txtTimeInterval.Name = "txtTimeInterval";
			this.txtTimeInterval.Size = new System.Drawing.Size(49, 19);
			this.txtTimeInterval.TabIndex = 4;
			this.txtTimeInterval.Text = "500";
			// 
			// labAutoSend
			// 
			this.labAutoSend.Font = new System.Drawing.Font("Arial", 8F);
			this.labAutoSend.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labAutoSend.Location = new System.Drawing.Point(16, 3);
			this.labAutoSend.Name = "labAutoSend";
			this.labAutoSend.Size = new System.Drawing.Size(125, 21);
			this.labAutoSend.Text = "Auto send Internal (ms)";
			// 
			// panelEndChar
			// 
			this.panelEndChar.Controls.Add(this.rbLF);
			this.panelEndChar.Controls.Add(this.rbCRLF);
			this.panelEndChar.Controls.Add(this.rbCR);
			this.panelEndChar.Controls.Add(this.rbLFCR);
			this.panelEndChar.Controls.Add(this.rbNone);
			this.panelEndChar.Controls.Add(this.labEndChar);
			this.panelEndChar.Location = new System.Drawing.Point(6, 48);
			this.panelEndChar.Name = "panelEndChar";
			this.panelEndChar.Size = new System.Drawing.Size(395, 31);
			// 
			// rbLF
			// 
			this.rbLF.Font = new System.Drawing.Font("Arial", 8F);
			this.rbLF.Location = new System.Drawing.Point(351, 3);
			this.rbLF.Name = "rbLF";
			this.rbLF.Size = new System.Drawing.Size(40, 25);
			this.rbLF.TabIndex = 6;
			this.rbLF.Text = "LF";
			this.rbLF.CheckedChanged += new System.EventHandler(this.rbLF_CheckedChanged);
			// 
			// rbCRLF
			// 
			this.rbCRLF.Font = new System.Drawing.Font("Arial", 8F);
			this.rbCRLF.Location = new System.Drawing.Point(280, 3);
			this.rbCRLF.Name = "rbCRLF";
			this.rbCRLF.Size = new System.Drawing.Size(70, 25);
			this.rbCRLF.TabIndex = 5;
			this.rbCRLF.Text = "CR_LF";
			this.rbCRLF.CheckedChanged += new System.EventHandler(this.rbCRLF_CheckedChanged);
			// 
			// rbCR
			// 
			this.rbCR.Font = new System.Drawing.Font("Arial", 8F);
			this.rbCR.Location = new System.Drawing.Point(227, 3);
			this.rbCR.Name = "rbCR";
			this.rbCR.Size = new System.Drawing.Size(70, 25);
			this.rbCR.TabIndex = 4;
			this.rbCR.Text = "CR";
			this.rbCR.CheckedChanged += new System.EventHandler(this.rbCR_CheckedChanged);
			// 
			// rbLFCR
			// 
			this.rbLFCR.Font = new System.Drawing.Font("Arial", 8F);
			this.rbLFCR.Location = new System.Drawing.Point(156, 3);
			this.rbLFCR.Name = "rbLFCR";
			this.rbLFCR.Size = new System.Drawing.Size(70, 25);
			this.rbLFCR.TabIndex = 3;
			this.rbLFCR.Text = "LF_CR";
			this.rbLFCR.CheckedChanged += new System.EventHandler(this.rbLFCR_CheckedChanged);
			// 
			// rbNone
			// 
			this.rbNone.Checked = true;
			this.rbNone.Font = new System.Drawing.Font("Arial", 8F);
			this.rbNone.Location = new System.Drawing.Point(99, 3);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(70, 25);
			this.rbNone.TabIndex = 2;
			this.rbNone.Text = "None";
			this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
			// 
			// labEndChar
			// 
			this.labEndChar.Font = new System.Drawing.Font("Arial", 8F);
			this.labEndChar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.labEndChar.Location = new System.Drawing.Point(8, 5);
			this.labEndChar.Name = "labEndChar";
			this.labEndChar.Size = new System.Drawing.Size(106, 21);
			this.labEndChar.Text = "End string with";
			// 
			// txtReceive
			// 
			this.txtReceive.Font = new System.Drawing.Font("Arial", 8F);
			this.txtReceive.Location = new System.Drawing.Point(309, 192);
			this.txtReceive.Multiline = true;
			this.txtReceive.Name = "txtReceive";
			this.txtReceive.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtReceive.Size = new System.Drawing.Size(300, 182);
			this.txtReceive.TabIndex = 26;
			this.txtReceive.TextChanged += new System.EventHandler(this.txtReceive_TextChanged);
			// 
			// labStatus
			// 
			this.labStatus.Font = new System.Drawing.Font("Arial", 8F);
			this.labStatus.ForeColor = System.Drawing.Color.Blue;
			this.labStatus.Location = new System.Drawing.Point(14, 4);
			this.labStatus.Name = "labStatus";
			this.labStatus.Size = new System.Drawing.Size(140, 17);
			this.labStatus.Text = "Connection Status";
			// 
			// txtIP
			// 
			this.txtIP.Font = new System.Drawing.Font("Arial", 8F);
			this.txtIP.Location = new System.Drawing.Point(70, 22);
			this.txtIP.Name = "txtIP";
			this.txtIP.Size = new System.Drawing.Size(83, 19);
			this.txtIP.TabIndex = 40;
			this.txtIP.Text = "192.168.0.1";
			// 
			// labIP
			// 
			this.labIP.Font = new System.Drawing.Font("Arial", 8F);
			this.labIP.Location = new System.Drawing.Point(13, 22);
			this.labIP.Name = "labIP";
			this.labIP.Size = new System.Drawing.Size(57, 15);
			this.labIP.Text = "IP Address";
			// 
			// txtPort
			// 
			this.txtPort.Font = new System.Drawing.Font("Arial", 8F);
			this.txtPort.Location = new System.Drawing.Point(188, 22);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(44, 19);
			this.txtPort.TabIndex = 43;
			this.txtPort.Text = "502";
			// 
			// labPort
			// 
			this.labPort.Font = new System.Drawing.Font("Arial", 8F);
			this.labPort.Location = new System.Drawing.Point(163, 22);
			this.labPort.Name = "labPort";
			this.labPort.Size = new System.Drawing.Size(57, 15);
			this.labPort.Text = "Port";
			// 
			// btOpen
			// 
			this.btOpen.Font = new System.Drawing.Font("Arial", 8F);
			this.btOpen.Location = new System.Drawing.Point(264, 19);
			this.btOpen.Name = "btOpen";
			this.btOpen.Size = new System.Drawing.Size(52, 22);
			this.btOpen.TabIndex = 45;
			this.btOpen.Text = "Open";
			this.btOpen.Click += new System.EventHandler(this.btOpen_Click);
			// 
			// btClose
			// 
			this.btClose.Enabled = false;
			this.btClose.Font = new System.Drawing.Font("Arial", 8F);
			this.btClose.Location = new System.Drawing.Point(331, 19);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(52, 22);
			this.btClose.TabIndex = 46;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// timerSend
			// 
			this.timerSend.Interval = 500;
			this.timerSend.Tick += new System.EventHandler(this.timerSend_Tick);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(636, 441);
			this.Controls.Add(this.btOpen);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.labPort);
			this.Controls.Add(this.txtIP);
			this.Controls.Add(this.labIP);
			this.Controls.Add(this.labStatus);
			this.Controls.Add(this.panelAnalysis);
			this.Controls.Add(this.txtStopTime);
			this.Controls.Add(this.txtStartTime);
			this.Controls.Add(this.labStopTime);
			this.Controls.Add(this.labStartTime);
			this.Controls.Add(this.panelDataMode);
			this.Controls.Add(this.btClear);
			this.Controls.Add(this.btClearSend);
			this.Controls.Add(this.txtSend);
			this.Controls.Add(this.panelTimer);
			this.Controls.Add(this.panelEndChar);
			this.Controls.Add(this.txtReceive);
			this.Controls.Add(this.txtMsg);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panelAnalysis.ResumeLayout(false);
			this.panelDataMode.ResumeLayout(false);
			this.panelTimer.ResumeLayout(false);
			this.panelEndChar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion

		#region statistic variables of Command and Response
		private System.ComponentModel.IContainer components = null;

		private long lCmdPacketQuantity = 0;			// sent quantity to server
		private long lCmdTotal = 0;				// total length of sent 

		/// <summary>
		/// Holds the byte count returned by the last Read, so it is never more than the 256-byte
		/// receive buffer.
		/// </summary>
		private long lRevPacketSize = 0;			// one length of received packet
		private long lRevPacketQuantity = 0 ;			// received quantity from server
		private long lRevTotal = 0;				// total length of received

		#endregion

		#region local variables
		/// <summary>
		/// Appended only in string mode. It starts empty, which matches rbNone being checked at
		/// startup.
		/// </summary>
		private string		endChr="";
		/// <summary>
		/// In binary mode this is the hex text rebuilt from bCmd and is shown in txtSend, while in
		/// string mode it is the exact text that is sent.
		/// </summary>
		private string		sCmd = "";

		/// <summary>
		/// Controls the PollingSendData loop. btPolling_Click sets it, and btPollingStop_Click or a
		/// failed send clears it.
		/// </summary>
		private	bool bPolling=false;
		#endregion

		/// <summary>
		/// Form1 command
		/// </summary>
		public Form1()
		{
			//
			// Windows 窗體設計工具的支援是必須的。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Builds the command once from txtMsg, then disables the mode and line-ending controls so
		/// every tick sends that same command. For example, "string" with CR_LF selected gives a
		/// size of 8.
		/// </summary>
		private void btTimerStart_Click(object sender, System.EventArgs e)
		{
			if(rdDataBinary.Checked==true)
			{
				bCmd = HexStringToByteArray(txtMsg.Text);
				sCmd=ByteArrayToHexString(bCmd);
				txtCmdSize.Text =bCmd.Length.ToString();
			}
			else
			{
				sCmd=txtMsg.Text+endChr;
				txtCmdSize.Text =sCmd.Length.ToString();
			}

			btTimerStop.Enabled = true;
			btTimerStart.Enabled = false;

			btPolling.Enabled = false;
			btPollingStop.Enabled = false;
			rdDataBinary.Enabled = false;
			rdDataString.Enabled = false;
			panelEndChar.Enabled = false;

			txtStartTime.Text = System.DateTime.Now.ToString();	//recording start time to do polling.
			txtStopTime.Text = "Stop Time";
			timerSend.Enabled = true;
		}

		/// <summary>
		/// Stops the timer first so no tick fires after the controls are unlocked, then records the
		/// stop time.
		/// </summary>
		private void btTimerStop_Click(object sender, System.EventArgs e)
		{
			timerSend.Enabled = false;
			btTimerStart.Enabled = true;
			btTimerStop.Enabled = false;

			btPolling.Enabled = true;
			btPollingStop.Enabled = true;
			rdDataBinary.Enabled = true;
			rdDataString.Enabled = true;
			panelEndChar.Enabled = true;

			txtStopTime.Text = System.DateTime.Now.ToString();//recording stop time

		}


		private void btClearSend_Click(object sender, System.EventArgs e)
		{
			txtSend.Text = "";
		}

		private void btClear_Click(object sender, System.EventArgs e)
		{
			txtReceive.Text = "";
			txtSend.Text = "";
		}

		private void btSetTimer_Click(object sender, System.EventArgs e)
		{
			// Parsed as the Int32 the timer takes; a non-numeric value throws, and nothing here
			// catches it.
			timerSend.Interval = Int32.Parse(txtTimeInterval.Text);
		}

		/// <summary>
		/// btPolling and btPollingStop sit at the same location, so toggling their Visible makes
		/// one button behave as a start/stop switch. The loop is queued with BeginInvoke so it
		/// starts only after this handler returns.
		/// </summary>
		private void btPolling_Click(object sender, System.EventArgs e)
		{
			btPollingStop.Visible = true;
			btPolling.Visible = false;
			bPolling = true ;

			if(rdDataBinary.Checked==true)
			{
				bCmd = HexStringToByteArray(txtMsg.Text);
				sCmd=ByteArrayToHexString(bCmd);
				txtCmdSize.Text =bCmd.Length.ToString();
				
			}
			else
			{
				sCmd=txtMsg.Text+endChr;
				txtCmdSize.Text =sCmd.Length.ToString();
			}

			btSend.Enabled = false;
			btTimerStart.Enabled = false;
			panelEndChar.Enabled = false;

			txtStartTime.Text = System.DateTime.Now.ToString();	//recording start time to do polling.
			txtStopTime.Text = "Stop Time";

			BeginInvoke(new EventHandler(this.PollingSendData));
		}

		private void PollingSendData(object s, System.EventArgs e)
		{
			// Runs on the UI thread via BeginInvoke. btPollingStop_Click, or a failed send, clears
			// bPolling, and DoEvents at the end of each pass is what lets that click run.
			while(bPolling)
			{
				System.Diagnostics.Debug.WriteLine("Polling");
				// Incremented before the send because the send methods display this count. An
				// attempt that fails is still counted.
				lCmdPacketQuantity ++;

				//sent a polling command
				if(rdDataBinary.Checked==true)
					//Send in Bytes data array if binary is checked
					SendByteTCP(bCmd,sCmd);
				else 
					SendStringTCP(sCmd);//Send in ASCII string if ASCII is checked
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// Clears only the totals and the received size. txtCmdSize keeps its last value until the
		/// next command is prepared.
		/// </summary>
		private void btClearAnalysis_Click(object sender, System.EventArgs e)
		{
			lCmdPacketQuantity = 0;
			lCmdTotal = 0;
			lRevPacketSize = 0;
			lRevPacketQuantity = 0;
			lRevTotal = 0;
			txtCmdTotal.Text = "0";
			txtCmdTotalPacket.Text = "0";
			txtRevSize.Text = "0";
			txtRevTotal.Text = "0";
			txtRevTotalPacket.Text = "0";
		}

		/// <summary>
		/// Connects to txtIP and txtPort, then queues AddReceive with BeginInvoke so the receive
		/// loop starts on the UI thread once this handler returns. If connecting fails, the buttons
		/// stay as they were and no loop starts. A malformed address makes IPAddress.Parse throw
		/// before the try block.
		/// </summary>
		private void btOpen_Click(object sender, System.EventArgs e)
		{
			IPAddress ServerIP= IPAddress.Parse(txtIP.Text);

			try
			{
				//=======正常連線==========
				winconClient = new TcpClient();
				winconClient.Connect(ServerIP, Int32.Parse(txtPort.Text)); 

				winconNetStream = winconClient.GetStream();

				btClose.Enabled = true;
				btOpen.Enabled = false;
				btSend.Enabled = true;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
				winconClient.Close();
				System.Console.WriteLine("Port closed.");
				return;
			}

			//-----------------------------------
			btTimerStart.Enabled = true;
			
			btSend.Enabled = true;
			btPolling.Enabled = true;
			btPollingStop.Enabled = true;
			//------------------------------------
			
			BeginInvoke(new EventHandler(this.AddReceive));

			//-------------------------------------
			
		}

		private void btClose_Click(object sender, System.EventArgs e)
		{
            // Closes the stream before the socket. A later pass of AddReceive then throws on the
            // closed stream and that loop ends.
            winconNetStream.Close();
			winconClient.Client.Close();
			timerSend.Enabled = false;
			btOpen.Enabled = true;
			btClose.Enabled = false;
			btSend.Enabled = false;

			btTimerStart.Enabled = false;
			btSend.Enabled = false;
			btPolling.Enabled = false;
			btPollingStop.Enabled = false;
		}

		private void rbLFCR_CheckedChanged(object sender, System.EventArgs e)
		{
			endChr = "\n\r";
		}

		private void rbCR_CheckedChanged(object sender, System.EventArgs e)
		{
			endChr = "\r";
		}

		private void rbCRLF_CheckedChanged(object sender, System.EventArgs e)
		{
			endChr = "\r\n";	
		}

		private void rbLF_CheckedChanged(object sender, System.EventArgs e)
		{
			endChr = "\n";	
		}

		private void rbNone_CheckedChanged(object sender, System.EventArgs e)
		{
			endChr = "";	
		}

		private void rdDataString_CheckedChanged(object sender, System.EventArgs e)
		{
			txtMsg.Text = "string";
			panelEndChar.Enabled = true;
		}

		private void rdDataBinary_CheckedChanged(object sender, System.EventArgs e)
		{
			txtMsg.Text = "01 02 00 00 00 06 01 04 00 00 00 04";
			panelEndChar.Enabled = false;
		}

		/// <summary>
		/// Setting Text to empty raises TextChanged again, but with a length of 0, so this does not
		/// recurse.
		/// </summary>
		private void txtSend_TextChanged(object sender, System.EventArgs e)
		{
			//if send text box is full, to clear its content.
			if(txtSend.Text.Length>3000)
				txtSend.Text="";
		}
		private void txtReceive_TextChanged(object sender, System.EventArgs e)
		{
			//if receive text box is full, to clear its content.
			if(txtReceive.Text.Length>3000)
				txtReceive.Text="";
		}

		#region send and receive Functions
		private void btPollingStop_Click(object sender, System.EventArgs e)
		{
			btPollingStop.Visible = false;
			btPolling.Visible = true;
			bPolling=false;
			btSend.Enabled=true;
			btTimerStart.Enabled=true;
			panelEndChar.Enabled=true;
			txtStopTime.Text=System.DateTime.Now.ToString();
		}

		private void timerSend_Tick(object sender, System.EventArgs e)
		{
			lCmdPacketQuantity ++;
			if(rdDataBinary.Checked==true)
				//Send in Bytes data array if binary is checked
				SendByteTCP(bCmd,sCmd);
			else 
				SendStringTCP(sCmd);//Send in ASCII string if ASCII is checked
		}

		private void btSend_Click(object sender, System.EventArgs e)
		{
			lCmdPacketQuantity ++;
			if(rdDataBinary.Checked==true)
			{
				//Send in Bytes data array if binary is checked
				bCmd = HexStringToByteArray(txtMsg.Text);
				sCmd=ByteArrayToHexString(bCmd);
				SendByteTCP(bCmd,sCmd);
				txtCmdSize.Text = bCmd.Length.ToString();
			}
			else 
			{
				sCmd=txtMsg.Text+endChr;
				SendStringTCP(sCmd);//Send in ASCII string if ASCII is checked
				txtCmdSize.Text = sCmd.Length.ToString();
			}
		}

		// Transmit data with string mode
		private void SendStringTCP(string sData)
		{
			try
			{
				// For plain ASCII text each character becomes one byte, so adding sData.Length
				// below matches the number of bytes written.
				byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(sData);
				winconNetStream.Write(byteArray, 0, byteArray.Length);
				
				// Appending here may push txtSend past 3000 characters, and its TextChanged
				// handler then empties it.
				txtSend.Text +=sData;

				txtCmdTotalPacket.Text = lCmdPacketQuantity.ToString();

				lCmdTotal += sData.Length;
				txtCmdTotal.Text =lCmdTotal.ToString();
			}
			catch(System.Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
				// After any write failure the connection is closed and the buttons return to the
				// disconnected state. The timer and polling are stopped so they do not keep writing
				// to a closed stream.
				winconNetStream.Close();
				winconClient.Close();
				timerSend.Enabled = false;
				bPolling = false;
				btOpen.Enabled = true;
				btClose.Enabled = false;
				btSend.Enabled = false;

				btTimerStart.Enabled = false;
				btSend.Enabled = false;
				btPolling.Enabled = false;
				btPollingStop.Enabled = false;

				System.Console.WriteLine("Port closed.");
			}
		}

		// Transmit data with binary mode
		private void SendByteTCP(byte[] bData,string sData)
		{
			try
			{
				// The byte count written is bData.Length, while sData is only the hex text shown
				// in the send box.
				winconNetStream.Write(bData, 0, bData.Length);

				txtSend.Text += sData;

				txtCmdTotalPacket.Text = lCmdPacketQuantity.ToString();

				lCmdTotal += bData.Length;
				txtCmdTotal.Text =lCmdTotal.ToString();
			}
			catch(System.Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
				winconNetStream.Close();
				winconClient.Close();
				timerSend.Enabled = false;
				bPolling = false;
				btOpen.Enabled = true;
				btClose.Enabled = false;
				btSend.Enabled = false;

				btTimerStart.Enabled = false;
				btSend.Enabled = false;
				btPolling.Enabled = false;
				btPollingStop.Enabled = false;

				System.Console.WriteLine("Port closed.");
			}
		}

		/// <summary>
		/// add Receive data to panel 
		/// </summary>
		/// <param name="s"></param>
		/// <param name="e"></param>
		public void AddReceive(object s, System.EventArgs e) 
		{
			// Each Read takes at most 256 bytes. A longer response arrives over several passes,
			// and each pass is counted as one received packet.
			byte [] bReceivingData = new Byte[256]; 
			byte[] bTmpData;
			Int32  bytes;
			string sReceivingData;
			// This loop holds the UI thread until the form is no longer Visible or a read fails.
			// DoEvents below is the only thing that lets button clicks and timer ticks run meanwhile.
			do
			{
				
				try
				{
					System.Diagnostics.Debug.WriteLine("AddReceive");

					// Check to see if this NetworkStream has data to read.
					if(winconNetStream.DataAvailable)
					{
						lRevPacketQuantity ++;
						bytes = winconNetStream.Read(bReceivingData, 0, bReceivingData.Length);

						// The copy is sized to the bytes actually read, so the conversion below
						// never shows leftover bytes from an earlier, longer read.
						bTmpData = new Byte[bytes];

						//copy from bReceivingData to bTmpData for right hex chr display
						for(int i=0;i < bytes;i ++)
							bTmpData[i]=bReceivingData[i];

						lRevPacketSize = bytes;
						lRevTotal +=  lRevPacketSize;
					   
						sReceivingData="";
						//for binary mode,must change to hex string to display,
						//otherwise,some data will break.
						if(rdDataBinary.Checked==true)
							sReceivingData = ByteArrayToHexString(bTmpData);
						else
							//In ASCII result
							sReceivingData=System.Text.Encoding.ASCII.GetString(bTmpData, 0, bytes);

						//Append data to receive box
						txtReceive.Text += sReceivingData;

						txtRevSize.Text = lRevPacketSize.ToString();
						txtRevTotal.Text = lRevTotal.ToString();

						txtRevTotalPacket.Text = lRevPacketQuantity.ToString();
					}
					else
					{
						// When no data is waiting, this message is written on every pass and the
						// loop goes round again.
						System.Console.WriteLine("Sorry.  You cannot read from this NetworkStream.");
					}
					System.Windows.Forms.Application.DoEvents(); 
					  
				}
				catch (Exception er)
				{
					// A closed or broken stream throws on every pass, so the loop ends here; the
					// next Open starts a new one.
					System.Console.WriteLine(er.ToString());
					return;
				}
			}
			while(this.Visible);  
		}

		/// <summary>
		/// Hex String to Byte Array
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private byte[] HexStringToByteArray(string s)
		{
			// After spaces are removed, the text must hold an even number of hex digits. A non-hex
			// pair makes Convert.ToByte throw FormatException. For example, "01 0A" becomes
			// "010A", which gives a 2-byte buffer holding 0x01 and 0x0A.
			s = s.Replace(" ","");
			byte[] buffer = new byte[s.Length / 2];
			for (int i = 0; i < s.Length; i += 2)
				buffer[i/2] = Convert.ToByte(s.Substring(i, 2), 16);
			return buffer;
		}

		/// <summary>
		/// Byte Array to Hex String
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private string ByteArrayToHexString(byte[]data)
		{
			// Each byte becomes two hex digits and a trailing space, so three characters are
			// reserved per byte. For example, {0x01, 0xAB} gives "01 ab " and then "01 AB " after
			// ToUpper.
			StringBuilder sb = new StringBuilder(data.Length * 3);
			foreach (byte b in data)
				sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
			return sb.ToString().ToUpper(); 
		}

		#endregion

		#region Form_Load 事件處理常式
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Adds the Version string to the window title when the form loads.
			Text = "LANNOTRA SendTCP " + Version;
		}
		#endregion

	}
}
