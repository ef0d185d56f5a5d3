/*
 * Runs a single TCP game session shared through static fields. doConnect opens the socket and
 * starts two threads: a Sender thread that empties a queued message list, and a MessageCollector
 * thread that reads framed messages. A RunGame thread calls checkConnection every five seconds.
 * Frames start out plain; once the server answers command -27 with a key, command, length and body
 * bytes are XORed with that key, using separate read and write cursors. Ordinary messages are
 * counted in both directions and kept in a resend buffer, so that after a reconnect the -127 sync
 * exchange can replay whatever the server missed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Assets.lib.monolib;
using UnityEngine;

public class Session_ME : Session_Cmd, ISession
{
    /// <summary>
    /// Owns the outgoing queue. AddMessage may be called from any thread, and run empties the queue
    /// in order on its own thread.
    /// </summary>
    public class Sender
    {
        /// <summary>
        /// Shared by callers and the send thread; every access in this file locks the list itself
        /// first.
        /// </summary>
        public List<Message> sendingMessage;

        public Sender()
        {
            sendingMessage = new List<Message>();
        }

        public void AddMessage(Message message)
        {
            lock (sendingMessage)
            {
                sendingMessage.Add(message);
            }
        }

        /// <summary>
        /// Send-thread loop. It runs only while connected and while sc is still the socket captured
        /// at start, so the thread from an earlier connection exits once doConnect replaces sc.
        /// </summary>
        public void run()
        {
            TcpClient mine = sc;
            while (connected && sc == mine)
            {
                try
                {
                    // Queued messages wait until both the key handshake and the session sync are
                    // finished; until then only direct doSendMessage calls, such as the -27
                    // request and sync messages, reach the socket.
                    if (getKeyComplete && sysComplete)
                    {
                        lock (sendingMessage)
                        while (sendingMessage.Count > 0)
                        {
                            // Taken from the front and removed only after doSendMessage returns,
                            // so order is kept; doSendMessage catches its own write errors, so the
                            // message is removed either way.
                            Message message = sendingMessage[0];
                            doSendMessage(message);
                            if (!isSpecialMess(message))
                            {
                                // Counts each ordinary message written; sendSessionID reports this
                                // count to the server, and Synchronous compares it with the
                                // server's figure.
                                svRecived_ClSended++;
                                CRes.outz("đã gửi lên : " + message.command);
                            }
                            else
                            {
                                CRes.outz("đã gửi lên SPECIAL: " + message.command);
                            }

                            sendingMessage.RemoveAt(0);
                        }
                    }

                    try
                    {
                        Thread.Sleep(5);
                    }
                    catch (Exception e)
                    {
                        Cout.LogError(e.ToString());
                    }
                }
                catch (Exception)
                {
                    // A failure ends only this pass; the loop checks connected and the socket
                    // again and retries.
                    Debug.Log("error send message! ");
                }
            }
        }
    }

    /// <summary>
    /// Reader-thread logic: readMessage decodes frames, run dispatches them, and getKey and
    /// Synchronous handle the handshake and resume commands before anything reaches the handler.
    /// </summary>
    private class MessageCollector
    {
        public void run()
        {
            // The socket this collector reads: once it is closed and another connected (a server
            // change), this one must not report or tear down the new link.
            TcpClient mine = sc;
            try
            {
                while (connected && sc == mine)
                {
                    // Null means the stream ended or a read failed; the loop stops and the
                    // disconnect handling below runs.
                    Message message = readMessage();
                    if (message == null)
                    {
                        break;
                    }

                    try
                    {
                        // -27 carries the key and session id and -127 carries the resume status.
                        // Every other command goes to onRecieveMsg and refreshes the receive time
                        // that checkConnection uses for its 15-second timeout.
                        if (message.command == -27)
                        {
                            getKey(message);
                        }
                        else if (message.command == -127)
                        {
                            Synchronous(message);
                        }
                        else
                        {
                            onRecieveMsg(message);
                            gI().timeRecv = gI().lastTimeRecv = mSystem.currentTimeMillis();
                            gI().second = 0;
                        }
                    }
                    catch (Exception)
                    {
                        Cout.println("LOI NHAN  MESS THU 1");
                    }

                    try
                    {
                        Thread.Sleep(5);
                    }
                    catch (Exception)
                    {
                        Cout.println("LOI NHAN  MESS THU 2");
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("error read message!");
                Debug.Log(e.Message);
            }

            // If the link was already closed elsewhere or replaced by a newer socket, nothing
            // below runs, so the new connection's state is left alone.
            if (!connected || sc != mine)
            {
                return;
            }

            if (messageHandler != null)
            {
                // A drop more than 500 ms after connecting is a disconnect and also restarts the
                // timer behind checkConnection's reconnect; an earlier drop is a failed connect.
                // Both callbacks are held back while isReconnectOk is true.
                if (currentTimeMillis() - timeConnected > 500)
                {
                    if (!isReconnectOk)
                    {
                        messageHandler.onDisconnected();
                    }

                    gI().timeDis = gI().lasttimeDis = mSystem.currentTimeMillis();
                    gI().disSecond = 0;
                }
                else if (!isReconnectOk)
                {
                    messageHandler.onConnectionFail();
                }

                reconnect = false;
            }

            if (sc != null)
            {
                // Closes the streams, clears the key and cursors and resets connected, which also
                // ends the Sender loop for this socket.
                cleanNetwork();
            }
        }

        /// <summary>
        /// Handles the server's -127 reply to sendSessionID. Status 0 means the session cannot be
        /// resumed, 1 carries the server's counts so that missed messages can be replayed, and 2
        /// confirms the sync is finished.
        /// </summary>
        public void Synchronous(Message message)
        {
            try
            {
                sbyte syncStatus = message.reader().readByte();
                CRes.outz("dong bo du lieu r= " + syncStatus);
                switch (syncStatus)
                {
                    // Resume refused: report a disconnect or a failure by the same 500 ms rule as
                    // run, then drop the connection.
                    case 0:
                        isReconnectOk = false;
                        if (mSystem.currentTimeMillis() - timeConnected > 500)
                        {
                            messageHandler.onDisconnected();
                        }
                        else
                        {
                            messageHandler.onConnectionFail();
                        }

                        gI().close();
                        break;
                    case 1:
                    {
                        for (int j = 0; j < vResendMessage.size(); j++)
                        {
                            Message bufferedMessage = (Message)vResendMessage.elementAt(j);
                            CRes.outz("mss luu lai = " + bufferedMessage.command);
                        }

                        isReconnectOk = true;
                        // Read order matters: first the number of client messages the server
                        // received, then the number it sent.
                        int serverReceived = message.reader().readInt();
                        int serverSent = message.reader().readInt();
                        CRes.outz(" 1 ..... sv nhan duoc " + serverReceived + " server tra ve " + serverSent);
                        CRes.outz(" 2 ..... client send len " + svRecived_ClSended + " client nhan duoc " + svSended_ClRecived);
                        if (serverReceived != svRecived_ClSended)
                        {
                            // The last (sent - received) buffered messages are the ones the server
                            // lacks. Example: 10 sent, the server got 7 and the buffer holds 5, so
                            // the index is 5 - 3 = 2 and entries 2, 3 and 4 are resent. The index
                            // is clamped to 0 when the gap is larger than the buffer, which holds
                            // at most 200 entries.
                            int resendIndex = vResendMessage.size() - (svRecived_ClSended - serverReceived);
                            if (resendIndex < 0)
                            {
                                resendIndex = 0;
                            }

                            CRes.outz("index= " + resendIndex);
                            gI().resendMessageFromIndex(resendIndex);
                        }
                        else
                        {
                            // Nothing is missing: send a type-2 sync message and drop the buffer.
                            gI().sendSessionID(2);
                            vResendMessage.removeAllElements();
                        }

                        break;
                    }
                    // Sync finished: the queued messages may flow again, both counters restart
                    // from zero and the resend buffer is emptied.
                    case 2:
                        sysComplete = true;
                        svSended_ClRecived = (svRecived_ClSended = 0);
                        vResendMessage.removeAllElements();
                        break;
                }

                CRes.outz("reconnect ok=" + isReconnectOk);
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads the key length, the key bytes and the session id from the -27 reply. A zero length
        /// leaves the old key and session id as they are, but a reconnect still sends the session
        /// id.
        /// </summary>
        private void getKey(Message message)
        {
            try
            {
                sbyte keyLength = message.reader().readSByte();
                if (keyLength != 0)
                {
                    key = new sbyte[keyLength];
                    for (int j = 0; j < keyLength; j++)
                    {
                        key[j] = message.reader().readSByte();
                    }

                    // Each byte is XORed with the already updated byte before it, so byte n
                    // becomes the XOR of received bytes 0 through n. Example: received 1, 2, 4
                    // becomes 1, 3, 7.
                    for (int j = 0; j < key.Length - 1; j++)
                    {
                        key[j + 1] ^= key[j];
                    }

                    // From here on, readMessage and doSendMessage apply the key, so the next frame
                    // in each direction is the first encoded one.
                    getKeyComplete = true;
                    string sessionId = message.reader().readUTF();
                    // On reconnect the stored session id is kept, because sendSessionID(0) sends
                    // it to resume the old session.
                    if (!reconnect)
                    {
                        gI().sessionID = sessionId;
                    }
                }

                // Starts the resume: type 0 sends the old session id and both message counters,
                // and the answer arrives as -127 in Synchronous.
                if (reconnect)
                {
                    gI().sendSessionID(0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Big-message frame: after the command comes a 4-byte big-endian length, and neither the
        /// length nor the body passes through readKey, so the read cursor does not advance.
        /// Example: bytes 00 01 00 00 give 65536.
        /// </summary>
        private Message readMessage2(sbyte cmd)
        {
            int length = 0;
            sbyte lengthByte1 = dis.ReadSByte();
            sbyte lengthByte2 = dis.ReadSByte();
            sbyte lengthByte3 = dis.ReadSByte();
            sbyte lengthByte4 = dis.ReadSByte();
            // & 0xFF turns each signed byte into 0..255 before shifting; without it a byte such as
            // -1 would sign-extend over the higher bits.
            length = (((lengthByte1 & 0xFF) << 24) | ((lengthByte2 & 0xFF) << 16) | ((lengthByte3 & 0xFF) << 8) | (lengthByte4 & 0xFF));
            CRes.outz("----------SIZE = " + length + "      " + cmd);
            byte[] data = readBlock(length);
            sbyte[] body = new sbyte[length];
            Buffer.BlockCopy(data, 0, body, 0, length);
            recvByteCount += 5 + length;
            Message message = new Message(cmd, body);
            if (!isSpecialMess(message))
            {
                svSended_ClRecived++;
            }

            return message;
        }

        /// <summary>
        /// Reads exactly size bytes, at most 4096 per call, looping because ReadBytes may return
        /// fewer. An empty chunk means the stream closed; that exception, like the one for a
        /// negative size, reaches readMessage's catch and ends the collector.
        /// </summary>
        private static byte[] readBlock(int size)
        {
            if (size < 0)
            {
                throw new IOException("invalid message size " + size);
            }

            using (MemoryStream ms = new MemoryStream())
            {
                while (ms.Length < size)
                {
                    byte[] part = dis.ReadBytes((int)System.Math.Min(4096L, size - ms.Length));
                    if (part.Length == 0)
                    {
                        throw new EndOfStreamException();
                    }

                    ms.Write(part, 0, part.Length);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads one normal frame: a command byte, a 2-byte big-endian length and the body. Once
        /// the key is set, each received byte goes through readKey in arrival order, consuming one
        /// key position per byte.
        /// </summary>
        private Message readMessage()
        {
            try
            {
                sbyte cmd = dis.ReadSByte();
                // isBigMessage is checked on the decoded command, so the key has to be applied
                // before the frame format is chosen.
                if (getKeyComplete)
                {
                    cmd = readKey(cmd);
                }

                if (isBigMessage(cmd))
                {
                    return readMessage2(cmd);
                }

                int length;
                if (getKeyComplete)
                {
                    sbyte lengthHigh = dis.ReadSByte();
                    sbyte lengthLow = dis.ReadSByte();
                    // The length ranges over 0..65535. Example: decoded bytes 0x01 and 0x2C give
                    // 300.
                    length = (((readKey(lengthHigh) & 0xFF) << 8) | (readKey(lengthLow) & 0xFF));
                }
                else
                {
                    sbyte lengthHigh = dis.ReadSByte();
                    sbyte lengthLow = dis.ReadSByte();
                    length = (((lengthHigh & 0xFF) << 8) | (lengthLow & 0xFF));
                }

                sbyte[] body = new sbyte[length];
                // A short read at end of stream leaves fewer bytes than length, and BlockCopy then
                // throws. readMessage returns null for that, which ends the collector.
                Buffer.BlockCopy(dis.ReadBytes(length), 0, body, 0, length);
                // Counted as 5 header bytes plus the body, the same fixed figure used for big
                // frames and for sending.
                recvByteCount += 5 + length;
                int totalBytes = recvByteCount + sendByteCount;
                // Shows total traffic in kilobytes, with the decimal as tenths of 1024. Example:
                // 2600 bytes gives 2 and 552 / 102 = 5, shown as 2.5Kb.
                strRecvByteCount = (totalBytes / 1024) + "." + ((totalBytes % 1024) / 102) + "Kb";
                if (getKeyComplete)
                {
                    for (int i = 0; i < body.Length; i++)
                    {
                        body[i] = readKey(body[i]);
                    }
                }

                Message message = new Message(cmd, body);
                // Control commands (-27, -127, -102) are left out, so the counter sent during sync
                // covers only ordinary messages.
                if (!isSpecialMess(message))
                {
                    svSended_ClRecived++;
                }

                return message;
            }
            catch (Exception t)
            {
                Debug.Log(t.StackTrace.ToString());
            }

            return null;
        }
    }

    /// <summary>
    /// Watchdog loop that never exits; it calls checkConnection on the singleton every 5 seconds.
    /// </summary>
    private class RunGame
    {
        public void run()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(5000);
                    gI().checkConnection();
                }
                catch (Exception e)
                {
                    CRes.outz("check Connection FAILED " + e.StackTrace.ToString());
                }
            }
        }
    }

    /// <summary>
    /// True until the first successful connect; until then checkConnection does nothing.
    /// </summary>
    private bool firstTimeOpenGame = true;

    /// <summary>
    /// Created when the class loads; the constructor also starts a RunGame watchdog thread.
    /// </summary>
    protected static Session_ME instance = new Session_ME();

    private static NetworkStream dataStream;

    private static BinaryReader dis;

    private static BinaryWriter dos;

    public static IMessageHandler messageHandler;

    /// <summary>
    /// Current socket; the send and read threads compare it with the socket they started with to
    /// tell whether they are stale.
    /// </summary>
    private static TcpClient sc;

    /// <summary>
    /// NetworkInit sets this before the connect attempt, not after it succeeds; cleanNetwork clears
    /// it.
    /// </summary>
    public static bool connected;

    public static bool connecting;

    private static Sender sender = new Sender();

    public static Thread initThread;

    public static Thread collectorThread;

    public static Thread sendThread;

    public static int sendByteCount;

    public static int recvByteCount;

    /// <summary>
    /// Switches framing to XOR-encoded mode; getKey sets it, and cleanNetwork and newSession clear
    /// it.
    /// </summary>
    private static bool getKeyComplete;

    /// <summary>
    /// Holds the Sender queue back. It is cleared when a reconnect starts and set again when sync
    /// status 2 arrives or when there is no session id to resume.
    /// </summary>
    private static bool sysComplete = true;

    /// <summary>
    /// Key after getKey's XOR pass; cleanNetwork resets it to null.
    /// </summary>
    public static sbyte[] key = null;

    /// <summary>
    /// Positions in key for decoding received bytes and encoding sent bytes; they advance
    /// independently and cleanNetwork resets both to 0.
    /// </summary>
    private static sbyte curR;

    private static sbyte curW;

    private bool firstTimeConnect;

    /// <summary>
    /// Environment.TickCount at connect, used by the 500 ms rule that tells a disconnect from a
    /// failed connect.
    /// </summary>
    private static int timeConnected;

    /// <summary>
    /// Counts of ordinary messages received and sent since the last completed sync; both go to the
    /// server in a type-0 sync.
    /// </summary>
    public static int svSended_ClRecived;

    public static int svRecived_ClSended;

    /// <summary>
    /// Time of the last handled message; checkConnection closes the link once it is more than 15
    /// seconds old.
    /// </summary>
    public long timeRecv = mSystem.currentTimeMillis();

    public long lastTimeRecv = mSystem.currentTimeMillis();

    /// <summary>
    /// Start of the current offline period; after 5 seconds offline checkConnection starts a
    /// reconnect.
    /// </summary>
    public long timeDis = mSystem.currentTimeMillis();

    public long lasttimeDis = mSystem.currentTimeMillis();

    public static string strRecvByteCount = string.Empty;

    /// <summary>
    /// Counts resume attempts; at 4, checkConnection stops resuming and connects a fresh session.
    /// </summary>
    private int reconnectTurn;

    public static bool isCancel;

    private string host;

    private int port;

    private int lastPort;

    private string lastHost;

    public string sessionID;

    /// <summary>
    /// The last 200 ordinary messages sent, kept for replay after a resume and emptied when a sync
    /// completes.
    /// </summary>
    public static MyVector vResendMessage = new MyVector();

    /// <summary>
    /// True while a resume is under way: getKey then sends the session id instead of storing the
    /// new one, and the plain -27 request carries 0 instead of -1.
    /// </summary>
    public static bool reconnect;

    /// <summary>
    /// Messages from the reader thread waiting for update() on the main thread.
    /// </summary>
    public static MyVector recieveMsg = new MyVector();

    /// <summary>
    /// Set by Synchronous: false after a refused resume and true after an accepted one. While it is
    /// true, most disconnect and failure callbacks are held back.
    /// </summary>
    public static bool isReconnectOk = true;

    public int second;

    public int disSecond;

    public static bool bRun;

    public Session_ME()
    {
        Debug.Log("init Session_ME");
        // Each construction starts another RunGame watchdog thread.
        new Thread(new RunGame().run).Start();
    }

    public void clearSendingMessage()
    {
        lock (sender.sendingMessage)
        sender.sendingMessage.Clear();
    }

    public static Session_ME gI()
    {
        if (instance == null)
        {
            instance = new Session_ME();
        }

        return instance;
    }

    public bool isConnected()
    {
        return connected;
    }

    public void setHandler(IMessageHandler msgHandler)
    {
        messageHandler = msgHandler;
    }

    /// <summary>
    /// Ignored while a connection exists or is being opened. Otherwise the blocking connect runs on
    /// a new thread, and host and port are kept as the target for later reconnects.
    /// </summary>
    public void connect(string host, int port)
    {
        Debug.Log("connect ...!" + connected + "  ::  " + connecting);
        if (!connected && !connecting)
        {
            this.host = host;
            this.port = port;
            Debug.Log("connecting...!");
            Debug.Log("host: " + host);
            Debug.Log("port: " + port);
            initThread = new Thread(NetworkInit);
            initThread.Start();
            lastHost = host;
            lastPort = port;
        }
    }

    public void reConnect(string host, int port)
    {
        reconnectTurn++;
        connect(host, port);
        CRes.outz("message chưa gửi = " + sender.sendingMessage.Count);
    }

    /// <summary>
    /// connected is set before the attempt because the reader and sender loops that doConnect
    /// starts exit at once while it is false; on failure, close() clears it again.
    /// </summary>
    private void NetworkInit()
    {
        isCancel = false;
        connecting = true;
        Thread.CurrentThread.Priority = ThreadPriority.Highest;
        connected = true;
        try
        {
            doConnect(host, port);
            // Runs only after doConnect has sent the -27 key request.
            messageHandler.onConnectOK();
            firstTimeOpenGame = false;
            reconnectTurn = 0;
        }
        catch (Exception)
        {
            if (messageHandler != null)
            {
                close();
                if (!isReconnectOk || !firstTimeConnect)
                {
                    messageHandler.onConnectionFail();
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the streams exist before the threads that use them start, timeConnected is
    /// set for the 500 ms rule, and the first message is the plain -27 key request, written
    /// directly because the Sender queue waits for the key.
    /// </summary>
    public void doConnect(string host, int port)
    {
        sc = new TcpClient();
        sc.Connect(host, port);
        dataStream = sc.GetStream();
        dis = new BinaryReader(dataStream, new UTF8Encoding());
        dos = new BinaryWriter(dataStream, new UTF8Encoding());
        new Thread(sender.run).Start();
        MessageCollector func = new MessageCollector();
        Cout.LogError("new -----");
        collectorThread = new Thread(func.run);
        collectorThread.Start();
        timeConnected = currentTimeMillis();
        connecting = false;
        doSendMessage(new Message(-27));
    }

    /// <summary>
    /// Key request, sync and -102 messages are control traffic; they are neither counted nor
    /// buffered for resend.
    /// </summary>
    private static bool isSpecialMess(Message message)
    {
        return message.command == -27 || message.command == -127 || message.command == -102;
    }

    /// <summary>
    /// Queues the message for the Sender thread. For ordinary messages it also keeps a copy in the
    /// resend buffer and drops the oldest copy once 200 are held.
    /// </summary>
    public void sendMessage(Message message)
    {
        sender.AddMessage(message);
        if (!isSpecialMess(message))
        {
            if (vResendMessage.size() >= 200)
            {
                vResendMessage.removeElementAt(0);
            }

            vResendMessage.addElement(message);
        }
    }

    /// <summary>
    /// Writes the buffered messages straight to the socket, bypassing the queue that sysComplete
    /// holds back, then sends sync type 2. The buffer is emptied afterwards even if a write threw.
    /// </summary>
    public void resendMessageFromIndex(int index)
    {
        try
        {
            for (int i = index; i < vResendMessage.size(); i++)
            {
                Message message = (Message)vResendMessage.elementAt(i);
                doSendMessage(message);
                CRes.outz("gui lai message " + message.command);
            }

            sendSessionID(2);
        }
        catch (Exception e)
        {
            CRes.outz(e.StackTrace.ToString());
        }

        vResendMessage.removeAllElements();
    }

    public void recevieSessionID(string sessionID)
    {
        this.sessionID = sessionID;
        CRes.outz("nhan session");
    }

    /// <summary>
    /// Builds a -127 message. Type 0 also carries the session id and both counters; other types
    /// carry only the type byte. With no session id there is nothing to resume, so it marks the
    /// handshake and sync as done and the queue flows.
    /// </summary>
    public void sendSessionID(sbyte type)
    {
        CRes.outz("sendSession");
        if (sessionID == null)
        {
            sysComplete = (getKeyComplete = true);
            return;
        }

        try
        {
            Message message = new Message((sbyte)(-127));
            message.writer().write(type);
            switch (type)
            {
                case 0:
                    message.writer().writeUTF(sessionID);
                    message.writer().writeInt(svRecived_ClSended);
                    message.writer().writeInt(svSended_ClRecived);
                    break;
            }

            doSendMessage(message);
            CRes.outz("gui len server da send= " + svSended_ClRecived + " da nhan = " + svRecived_ClSended);
        }
        catch (IOException ex)
        {
            Debug.Log(ex.StackTrace.ToString());
        }
    }

    /// <summary>
    /// Writes one frame straight to the socket: the command, a 2-byte length and the body, each
    /// byte passed through writeKey once the key is set.
    /// </summary>
    private static void doSendMessage(Message m)
    {
        sbyte[] data = m.getData();
        try
        {
            if (getKeyComplete)
            {
                sbyte keyedCommand = writeKey(m.command);
                dos.Write(keyedCommand);
            }
            else
            {
                dos.Write(m.command);
            }

            if (data != null)
            {
                int length = data.Length;
                if (getKeyComplete)
                {
                    // High byte first, each byte keyed on its own, so the write cursor advances
                    // twice for the length.
                    int keyedLengthHigh = writeKey((sbyte)(length >> 8));
                    dos.Write((sbyte)keyedLengthHigh);
                    int keyedLengthLow = writeKey((sbyte)(length & 0xFF));
                    dos.Write((sbyte)keyedLengthLow);
                }
                else
                {
                    dos.Write((ushort)length);
                }

                if (getKeyComplete)
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        sbyte keyedByte = writeKey(data[i]);
                        dos.Write(keyedByte);
                    }
                }
                else
                {
                    switch (m.command)
                    {
                        case -27:
                            // -1 marks a fresh session and 0 a resume.
                            if (!reconnect)
                            {
                                dos.Write((sbyte)(-1));
                            }
                            else
                            {
                                dos.Write((sbyte)0);
                            }

                            break;
                    }
                }

                sendByteCount += 5 + data.Length;
            }
            else
            {
                // A message with no payload still sends a zero length; when keyed, the write
                // cursor advances by two.
                if (getKeyComplete)
                {
                    int length = 0;
                    int keyedLengthHigh = writeKey((sbyte)(length >> 8));
                    dos.Write((sbyte)keyedLengthHigh);
                    int keyedLengthLow = writeKey((sbyte)(length & 0xFF));
                    dos.Write((sbyte)keyedLengthLow);
                }
                else
                {
                    dos.Write((ushort)0);
                }

                sendByteCount += 5;
            }

            // Pushes the frame onto the network stream at once.
            dos.Flush();
        }
        catch (Exception t)
        {
            Debug.Log(t.StackTrace);
        }
    }

    /// <summary>
    /// XORs a received byte with the next key byte and wraps the cursor. Example: with key length 3
    /// and cursor 2, key[2] is used and the cursor goes to 3, then is reduced to 0.
    /// </summary>
    public static sbyte readKey(sbyte b)
    {
        sbyte decoded = (sbyte)((key[curR++] & 0xFF) ^ (b & 0xFF));
        if (curR >= key.Length)
        {
            curR %= (sbyte)key.Length;
        }

        return decoded;
    }

    /// <summary>
    /// Same as readKey but on the send cursor, so encoding and decoding walk through the same key
    /// separately.
    /// </summary>
    public static sbyte writeKey(sbyte b)
    {
        sbyte encoded = (sbyte)((key[curW++] & 0xFF) ^ (b & 0xFF));
        if (curW >= key.Length)
        {
            curW %= (sbyte)key.Length;
        }

        return encoded;
    }

    /// <summary>
    /// Handler calls run on the main thread; messages arriving on the reader thread are queued for
    /// update().
    /// </summary>
    public static void onRecieveMsg(Message msg)
    {
        if (Thread.CurrentThread.Name == Main.mainThreadName)
        {
            messageHandler.onMessage(msg);
        }
        else
        {
            recieveMsg.addElement(msg);
        }
    }

    /// <summary>
    /// Called from the main thread. Delivers queued messages in arrival order and stops with the
    /// head still queued while MessageHandler.isStopReadMessage is set; a null entry is dropped and
    /// ends this call.
    /// </summary>
    public static void update()
    {
        while (recieveMsg.size() > 0)
        {
            Message message = (Message)recieveMsg.elementAt(0);
            if (MessageHandler.isStopReadMessage)
            {
                break;
            }

            if (message == null)
            {
                recieveMsg.removeElementAt(0);
                return;
            }
            else
            {
                messageHandler.onMessage(message);
                // Removed only after the handler returns, so a handler that throws leaves the
                // message at the head of the queue.
                recieveMsg.removeElementAt(0);
            }
        }
    }

    /// <summary>
    /// Drops undelivered incoming messages, then tears down the socket; the outgoing queue and the
    /// resend buffer stay for a later resume.
    /// </summary>
    public void close()
    {
        recieveMsg.removeAllElements();
        cleanNetwork();
    }

    /// <summary>
    /// Runs every 5 s on the watchdog thread. While connected, it closes a link that has been
    /// silent for over 15 s; while offline, it waits 5 s and then resumes the session, or after 4
    /// resume attempts opens a new one.
    /// </summary>
    public void checkConnection()
    {
        try
        {
            if (firstTimeOpenGame)
            {
                return;
            }

            if (isConnected() && !connecting)
            {
                lastTimeRecv = mSystem.currentTimeMillis();
                // Example: a last message 16000 ms ago gives second = 16, which is over the 15 s
                // limit.
                second = (int)(lastTimeRecv - timeRecv) / 1000;
                if (second > 15)
                {
                    close();
                    // Holds the send queue back until the resume sync finishes.
                    sysComplete = false;
                    if (messageHandler == null)
                    {
                        return;
                    }

                    if (mSystem.currentTimeMillis() - timeConnected > 500)
                    {
                        if (!isReconnectOk)
                        {
                            messageHandler.onDisconnected();
                        }

                        timeDis = (lasttimeDis = mSystem.currentTimeMillis());
                        disSecond = 0;
                    }
                    else if (!isReconnectOk)
                    {
                        messageHandler.onConnectionFail();
                    }
                }
            }
            else
            {
                if (connecting)
                {
                    return;
                }

                // Keeps the receive timer fresh while offline, so a new link is not judged silent
                // straight away.
                lastTimeRecv = (timeRecv = mSystem.currentTimeMillis());
                // While a resume is pending, no new attempt starts here.
                if (reconnect)
                {
                    return;
                }

                lasttimeDis = mSystem.currentTimeMillis();
                disSecond = (int)(lasttimeDis - timeDis) / 1000;
                if (disSecond >= 5)
                {
                    reconnect = true;
                    disSecond = 0;
                    sysComplete = false;
                    // After 4 attempts the old session is given up: the session id is cleared so
                    // that sendSessionID only reopens the queue, and a plain connect is made.
                    if (reconnectTurn >= 4)
                    {
                        close();
                        sysComplete = true;
                        sessionID = null;
                        firstTimeConnect = false;
                        reconnect = false;
                        connect(lastHost, lastPort);
                    }
                    else if (!isConnected())
                    {
                        // reconnect stays true until cleanNetwork clears it, for example when this
                        // attempt fails and NetworkInit calls close, so the next check can try
                        // again.
                        reConnect(lastHost, lastPort);
                    }
                }
            }
        }
        catch (Exception e)
        {
            CRes.outz(e.StackTrace.ToString());
        }
    }

    /// <summary>
    /// Resets the key cursors and both timers, then closes the socket and streams; connected false
    /// and sc null also end the sender and reader loops of the old socket. The reset timers make
    /// the 5 s reconnect delay start from now.
    /// </summary>
    private static void cleanNetwork()
    {
        CRes.outz("mat ket noi da gui len tong cong " + svRecived_ClSended + " nhan ve tong cong " + svSended_ClRecived);
        curR = (curW = 0);
        gI().timeDis = (gI().lasttimeDis = mSystem.currentTimeMillis());
        gI().timeRecv = (gI().lastTimeRecv = mSystem.currentTimeMillis());
        try
        {
            getKeyComplete = false;
            key = null;
            reconnect = false;
            connected = false;
            connecting = false;
            if (sc != null)
            {
                sc.Close();
                sc = null;
            }

            if (dataStream != null)
            {
                dataStream.Close();
                dataStream = null;
            }

            if (dos != null)
            {
                dos.Close();
                dos = null;
            }

            if (dis != null)
            {
                dis.Close();
                dis = null;
            }

            sendThread = null;
            collectorThread = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Environment.TickCount in milliseconds; timeConnected is taken from here.
    /// </summary>
    public static int currentTimeMillis()
    {
        return Environment.TickCount;
    }

    /// <summary>
    /// Maps a signed byte to its unsigned value: positive values stay, others get 256 added, so -1
    /// becomes 255 and 0 stays 0.
    /// </summary>
    public static byte convertSbyteToByte(sbyte var)
    {
        if (var > 0)
        {
            return (byte)var;
        }

        return (byte)(var + 256);
    }

    /// <summary>
    /// Same mapping as the single-byte overload, applied element by element into a new array.
    /// </summary>
    public static byte[] convertSbyteToByte(sbyte[] var)
    {
        byte[] bytes = new byte[var.Length];
        for (int i = 0; i < var.Length; i++)
        {
            if (var[i] > 0)
            {
                bytes[i] = (byte)var[i];
            }
            else
            {
                bytes[i] = (byte)(var[i] + 256);
            }
        }

        return bytes;
    }

    /// <summary>
    /// Full reset for a fresh login: closes the link and clears the session id, resume flags,
    /// counters, resend buffer and outgoing queue, so nothing from the old session is replayed.
    /// </summary>
    public void newSession()
    {
        close();
        sessionID = null;
        reconnect = false;
        sysComplete = true;
        getKeyComplete = false;
        isReconnectOk = true;
        firstTimeConnect = (reconnect = false);
        reconnectTurn = (svRecived_ClSended = (svSended_ClRecived = 0));
        vResendMessage.removeAllElements();
        lock (sender.sendingMessage)
        sender.sendingMessage.Clear();
    }

    /// <summary>
    /// Forgets the session id, so the next key reply stores a new one and no resume is attempted.
    /// </summary>
    public void clearReconnect()
    {
        sessionID = null;
        reconnect = false;
    }
}
