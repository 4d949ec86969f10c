/*
 * Base for the game's TCP clients: it connects on a worker thread, polls the stream on Unity's
 * main thread, and turns failures from any thread into a deferred teardown. ConnectToServer resets
 * state and starts a thread that resolves the host and begins an async connect, waiting up to 7
 * seconds. The connect callback, running on a pool thread, stores the client and stream, sets the
 * connected flag and calls SendLogin. FixedUpdate then reads incoming bytes into two parallel
 * buffers that subclasses parse and trim through the Process and Consume methods, and sends a ping
 * every 4 seconds. Errors only set a flag through BeginDisconnect; the next FixedUpdate resets the
 * connection and either starts the retry coroutine or dispatches the error events.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;
using System.Threading;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using TALRAREL.Event;
using TALRAREL.Data;


//모든 분류에 해당하는 TCP통신시 상속받는 클래스입니다.
namespace TALRAREL.Tcp
{
    public class TCPBase : MonoBehaviour
    {
        private const string Name_TAG = "TCPBase";

        /// <summary>
        /// Reused across attempts while it is stopped; a new Thread is created only when none
        /// exists or the last one has stopped.
        /// </summary>
        protected Thread connectThread;           //접속 Thread
        protected TcpClient client;              //TCP클라이언트
        private NetworkStream m_Stream;        //네트워크흐름

        /// <summary>
        /// recvBuffer and pendingBuffer both receive every incoming byte and are consumed
        /// independently, so each can be parsed at its own pace; recvLength and pendingLength count
        /// the valid bytes at the front of each.
        /// </summary>
        protected byte[] recvBuffer;               //받을 Buffer
        protected byte[] pendingBuffer;
        protected int recvLength;
        protected int pendingLength;
        /// <summary>
        /// A buffer length of this many bytes or more is treated as overflow and starts a retryable
        /// disconnect; the buffers themselves hold 20480 bytes.
        /// </summary>
        private const int BUFFER_MAX_SIZE = 20000;

        /// <summary>
        /// Set by the connect callback on a pool thread and read by FixedUpdate on the main thread.
        /// </summary>
        private bool m_bConnected;                        //접속중이면  true
        protected float pingTimer;
        /// <summary>
        /// Raised from any thread by BeginDisconnect and cleared by FixedUpdate, which does the
        /// actual teardown on the main thread.
        /// </summary>
        protected bool errorPending;
        /// <summary>
        /// Chooses the path FixedUpdate takes after an error: true starts the retry coroutine,
        /// false dispatches the error events and calls OnConnectionLost.
        /// </summary>
        protected bool canRetry;
        private IAsyncResult asyncResult;
        protected Coroutine retryCoroutine = null;

        /// <summary>
        /// Send details are tracked twice: the Last fields are filled by every SendBytes call, the
        /// Current fields only when a subclass calls RecordTimestamp; both appear in the snapshot.
        /// </summary>
        private int m_nLastSendPacketType = -1;
        private int m_nLastSendPacketSize;
        private System.DateTime m_LastSendPacketDateTime = DateTime.MinValue;
        private int m_nCurrentSendPacketType = -1;
        private int m_nCurrentSendPacketSize;
        private System.DateTime m_CurrentSendPacketDateTime = DateTime.MinValue;
        private int m_nLastReceivedPacketType = -1;
        private int m_nLastReceivedPacketSize;
        private System.DateTime m_LastReceivedPacketDateTime = DateTime.MinValue;

        private string m_strLastDisconnectReason = string.Empty;
        private string m_strLastDisconnectException = string.Empty;

        protected virtual void Awake()
        {
            // The ServerError event that FixedUpdate dispatches on a non-retryable failure is also
            // one this object listens for, so it runs ResetConnection again.
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.OnClickLogOut, ResetConnection);
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.ServerError, ResetConnection);
            GlobalEventSystem.Instance.AddSecondaryListener(eEventType.SendPing, SendPingIfDue);
           
            Initial_Common();
            Initial_Packet();
        }
        private void FixedUpdate()
        {
            // Error handling runs before polling, so in the frame it fires the reset has already
            // cleared the connected flag and no read or ping follows.
            if (errorPending)
            {
                errorPending = false;

                string strSnapshot = GetNetworkSnapshot();

                HoldemUtility.NoOpTaggedLogD(Name_TAG, "Reason : " + m_strLastDisconnectReason, false);

                if (!string.IsNullOrEmpty(m_strLastDisconnectException))
                {
                    HoldemUtility.NoOpTaggedLogD(Name_TAG, m_strLastDisconnectException, false);
                }
             
                HoldemUtility.NoOpTaggedLogD(Name_TAG, strSnapshot, false);

                ResetConnection();
                Global_Data.IsTcpConnected = false;
                
                // When retrying is allowed but a retry coroutine is already stored, neither branch
                // runs and only the reset above happens.
                if (canRetry && retryCoroutine == null)
                {
                    GlobalEventSystem.Instance.Dispatch(eEventType.SendPing);
                    retryCoroutine = StartCoroutine(RetryConnectRoutine());
                }
                else if(!canRetry)
                {
                    Debug.LogError("network Error");
                    GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.LobbyTCPLogin);
                    GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.DestroyBlockT1, BlockEnum.HoldemTCPLogin);
                    GlobalEventSystem.Instance.Dispatch(eEventType.Holdem_OutAll);
                    GlobalEventSystem.Instance.Dispatch(eEventType.ServerError);
                    OnConnectionLost();
                }

                // Cleared after each error is handled, so the next disconnect must set its own
                // retry choice and reason.
                canRetry = false;
                m_strLastDisconnectReason = string.Empty;
                m_strLastDisconnectException = string.Empty;
            }

            if (m_bConnected)
            {
                // Reads first, then checks the ping timer, then hands each buffer to its processor
                // only when it holds between 1 and 19999 bytes.
                RecvBuffer();
                SendPingIfDue();
                if (ValidateReceivedPacketSize())
                {
                    ProcessRecvBuffer();
                }
                if (ValidatePendingPacketSize())
                {
                    ProcessPendingBuffer();
                }               
            }
        }

        /// <summary>
        /// By default dispatches ConnectRetry and ends at once; the reconnect itself is left to
        /// whatever handles that event or to an override.
        /// </summary>
        protected virtual IEnumerator RetryConnectRoutine()
        {
            GlobalEventSystem.Instance.Dispatch(eEventType.ConnectRetry);
            yield break;
        }

        protected virtual void OnConnectionLost()
        {

        }

        /// <summary>
        /// For subclasses: a sent packet updates the Current send fields, a received one the Last
        /// received fields, each stamped with local time.
        /// </summary>
        protected void RecordTimestamp(bool bIsSendPacket, int nPacketType, int nPacketSize)
        {
            if (bIsSendPacket)
            {
                m_nCurrentSendPacketType = nPacketType;
                m_nCurrentSendPacketSize = nPacketSize;
                m_CurrentSendPacketDateTime = System.DateTime.Now;
            }
            else
            {
                m_nLastReceivedPacketType = nPacketType;
                m_nLastReceivedPacketSize = nPacketSize;
                m_LastReceivedPacketDateTime = System.DateTime.Now;
            }
        }

        private void SaveLastSendPacketInfo(byte[] buffer, int nReadSize)
        {
            m_nLastSendPacketSize = nReadSize;
            m_LastSendPacketDateTime = System.DateTime.Now;
            m_nLastSendPacketType = ParsePacketType(buffer, nReadSize);
        }

        /// <summary>
        /// Reads the 32-bit value at byte offset 4 as the packet type, in the machine's byte order;
        /// anything shorter than 8 bytes, or a read that throws, gives -1.
        /// </summary>
        private int ParsePacketType(byte[] buffer, int nReadSize)
        {
            if (buffer == null || nReadSize < 8 || buffer.Length < 8)
            {
                return -1;
            }

            try
            {
                return BitConverter.ToInt32(buffer, 4);
            }
            catch
            {
                return -1;
            }
        }

        private string FormatPacketInfo(string strLabel, int nPacketType, int nPacketSize, System.DateTime dtTime)
        {
            // A negative type or an unset time means nothing was recorded yet, e.g. before the
            // first send, and prints as the label followed by none.
            if (nPacketType < 0 || dtTime == DateTime.MinValue)
            {
                return strLabel + "none";
            }

            return
                strLabel + "type=" + nPacketType +
                ", size=" + nPacketSize +
                ", time=" + dtTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        private string GetNetworkSnapshot()
        {
            string strRemoteEndPoint = "unknown";
            string strLocalEndPoint = "unknown";
            bool bConnectFlag = false;

            // Reading endpoints of a closed socket can throw; the catch keeps the snapshot usable
            // and marks the remote end as unavailable with the exception type name.
            try
            {
                if (client != null)
                {
                    bConnectFlag = client.Connected;

                    if (client.Client != null)
                    {
                        if (client.Client.RemoteEndPoint != null)
                        {
                            strRemoteEndPoint = client.Client.RemoteEndPoint.ToString();
                        }

                        if (client.Client.LocalEndPoint != null)
                        {
                            strLocalEndPoint = client.Client.LocalEndPoint.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                strRemoteEndPoint = "unavailable:" + e.GetType().Name;
            }

            string strStreamInfo = "unknown";

            if (m_Stream != null)
            {
                strStreamInfo =
                    "canRead=" + m_Stream.CanRead +
                    ", canWrite=" + m_Stream.CanWrite;
            }

            return
                "connectFlagInThread=True" +
                ", clientConnectedFlag=" + m_bConnected +
                ", tcpClientConnected=" + bConnectFlag +
                ", disconnectRequested=" + canRetry +
                ", sendBufferSize=" + recvLength +
                ", recvBufferSize=" + pendingLength +
                ", localEndPoint=" + strLocalEndPoint +
                ", remoteEndPoint=" + strRemoteEndPoint +
                ", networkStream=" + strStreamInfo +
                "\n" + FormatPacketInfo("lastSent=", m_nLastSendPacketType, m_nLastSendPacketSize, m_LastSendPacketDateTime) +
                "\n" + FormatPacketInfo("currentSent=", m_nCurrentSendPacketType, m_nCurrentSendPacketSize, m_CurrentSendPacketDateTime) +
                "\n" + FormatPacketInfo("lastReceived=", m_nLastReceivedPacketType, m_nLastReceivedPacketSize, m_LastReceivedPacketDateTime);
        }

        /// <summary>
        /// Only records the reason and raises the flag, because it is called from the worker thread
        /// and the connect callback as well as the main thread; a second call before FixedUpdate
        /// overwrites the reason and the retry choice.
        /// </summary>
        private void BeginDisconnect(string strReason, bool bCanRetry, Exception e = null)
        {
            m_strLastDisconnectReason = strReason;
            m_strLastDisconnectException = e != null ? e.ToString() : string.Empty;
            errorPending = true;
            canRetry = bCanRetry;

            HoldemUtility.NoOpTaggedLogD(Name_TAG, "[DISCONNECT_REQUEST] " + strReason, false);
            HoldemUtility.NoOpTaggedLogD(Name_TAG, GetNetworkSnapshot(), false);

            if (!string.IsNullOrEmpty(m_strLastDisconnectException))
            {
                HoldemUtility.NoOpTaggedLogD(Name_TAG, m_strLastDisconnectException, false);
            }
        }

        /// <summary>
        /// True only for 1 to 19999 buffered bytes; 0 means nothing to parse, 20000 or more starts
        /// a retryable disconnect.
        /// </summary>
        private bool ValidateReceivedPacketSize()
        {
            if (recvLength <= 0)
            {
                return false;
            }

            if (recvLength >= BUFFER_MAX_SIZE)
            {
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "recv buffer overflow", false);
                BeginDisconnect("recv_buffer_overflow", true, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same rule as ValidateReceivedPacketSize, applied to the pending buffer.
        /// </summary>
        private bool ValidatePendingPacketSize()
        {
            if (pendingLength <= 0)
            {
                return false;
            }

            if (pendingLength >= BUFFER_MAX_SIZE)
            {
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "recv buffer overflow", false);
                BeginDisconnect("recv_buffer_overflow", true, null);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 네트워크 접속에 관한 네트워크 변수 초기화
        /// </summary>
        private void Initial_Common()
        {
            // Closes before dropping the references so the socket is released, and clears the
            // connected flag so FixedUpdate stops polling.
            if(client != null)
                client.Close();

            if(m_Stream != null)
                m_Stream.Close();

            client = null;
            m_Stream = null;
            m_bConnected = false;
        }

        /// <summary>
        /// 개별 패킷 관련 초기화
        /// </summary>
        private void Initial_Packet()
        {
            // New arrays rather than cleared ones, so any unparsed bytes from the previous
            // connection are dropped.
            recvBuffer = new byte[20480];
            pendingBuffer = new byte[20480];

            recvLength = 0;
            pendingLength = 0;
        }

        protected void ResetConnection()
        {
            Initial_Common();
            Initial_Packet();
        }

        /// <summary>
        /// Virtual hook that by default performs the same full reset as ResetConnection.
        /// </summary>
        protected virtual void OnConnectionReset(int nAnnotationCount)
        {
            Initial_Common();
            Initial_Packet();
        }

        /// <summary>
        /// 접속 스레드 생성 및 접속 시도
        /// </summary>
        protected void ConnectToServer(object networkInfo)
        {
            // Raises the login block before anything else; the non-retryable error path in
            // FixedUpdate dispatches the matching destroy.
            GlobalEventSystem.Instance.Dispatch<BlockEnum>(eEventType.MakeBlockT1, BlockEnum.LobbyTCPLogin);
            // The reset nulls the client, which ConnectWorker requires before it will create a new
            // one.
            ResetConnection();
            try
            {
                //Thread스레드가 없거나 중지일 경우
                if (connectThread == null || connectThread.ThreadState == ThreadState.Stopped)
                {
                    connectThread = new Thread(ConnectWorker);      //TCP 접속 Thread객체 생성
                }

                //스레드 시작
                connectThread.Start(networkInfo);
            }
            //스레드 상태 error
            catch (ThreadStateException e)
            {
                // Thread.Start throws ThreadStateException when the stored thread is still
                // running, so a second call during an attempt is logged here and ignored.
                Debug.LogError("Connect To Server Faied > " + e.Message);
              
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "[THREAD_NG]", false);

                HoldemUtility.NoOpTaggedLogD(Name_TAG, e.ToString(), false);
            }
        }

        /// <summary>
        /// TCP 접속 Thread (서버 IP, PORT로 접속)
        /// </summary>
        protected void ConnectWorker(object networkInfo)
        {
            // Does nothing if a client already exists, e.g. when a reset has not run since the
            // last attempt.
            if (client == null)
            {
                TcpClient tcp = client = new TcpClient();               //TCP클라이언트 생성

                ServerEndpoint cNetwork_info = (ServerEndpoint)networkInfo;                

                // Uses the first address that DNS returns, mapped to IPv4. The GameKind field is
                // passed as the port.
                // The main thread may reset the connection (close and drop the client) meanwhile: then there is
                // nothing left to connect, and this thread ends quietly instead of taking the program down.
                try
                {
                    asyncResult = tcp.BeginConnect(System.Net.Dns.GetHostAddresses(cNetwork_info.BaseUrl)[0].MapToIPv4(), cNetwork_info.GameKind, new AsyncCallback(ConnectCallBack), tcp);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                // WaitOne returns false when the connect has not finished within 7 seconds, which
                // ends the attempt through OnConnectTimeout without a retry.
                if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(7), false))
                {
                    OnConnectTimeout();                    
                }
            }
        }

        /// <summary>
        /// Virtual hook; the default treats a timeout as a non-retryable disconnect.
        /// </summary>
        protected virtual void OnConnectTimeout()
        {
            Debug.LogError("ConnectTimeOut");

            BeginDisconnect("connect timeout", false);
        }

        private void ConnectCallBack(System.IAsyncResult result)
        {
            try
            {
                // If the connect failed, GetStream below throws because the socket is not
                // connected, and the catch routes the failure to OnSocketError.
                if (result.IsCompleted == true)
                {
                    HoldemUtility.NoOpTaggedLogD(Name_TAG, "[PROC_CONNECT_COMPLETE]", false);

                    client = (TcpClient)result.AsyncState;
                    m_Stream = client.GetStream();      //네트워크 스트림 받아옴
                    m_bConnected = true;            //bool값 ON
                    // Clears any earlier retry choice now that a connection exists; SendLogin then
                    // runs on this pool thread.
                    canRetry = false;
                    SendLogin();
                }
            }
            catch (Exception e)
            {
                OnSocketError(e);
            }
        }

        /// <summary>
        /// Virtual hook; the default treats a failed connect as non-retryable.
        /// </summary>
        protected virtual void OnSocketError(Exception e)
        {
            BeginDisconnect("connect callback exception", false, e);

            HoldemUtility.NoOpTaggedLogD(Name_TAG, "[PROC_CONNECT_CALLBACK_EXCEPTION]" + e.ToString(), false);
        }

        /// <summary>
        /// 받기 담당
        /// </summary>
        private void RecvBuffer()
        {
            try
            {
                // The DataAvailable check keeps Read from blocking the main thread when nothing
                // has arrived.
                if (client != null && m_Stream != null && client.Connected && m_Stream.CanRead && m_Stream.DataAvailable)
                {
                    //데이터가 수신되면
                    byte[] buf = new byte[20480];                //임시 버퍼 생성
                    int readSize = m_Stream.Read(buf, 0, buf.Length);
                    // Bytes land at the end of what is already buffered: with recvLength 100 and
                    // 50 bytes read, they fill 100 to 149 and recvLength becomes 150; a copy that
                    // would run past the 20480-byte array throws, and the catch starts a retryable
                    // disconnect.
                    Array.Copy(buf, 0, recvBuffer, recvLength, readSize);        //실제 Recv 버퍼로 복사
                    Array.Copy(buf, 0, pendingBuffer, pendingLength, readSize);
                    recvLength += readSize;                         //받은 크기 증가
                    pendingLength += readSize;
                }
            }
            //네트워크 에러 처리
            catch (Exception e)
            {             
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "[RECV_NG]", false);

                HoldemUtility.NoOpTaggedLogD(Name_TAG, e.ToString(), false);

                BeginDisconnect("recv exception", true, e);
            }
        }
        /// <summary>
        /// 리시브 버퍼에서 패킷 사이즈만큼을 전진시킴
        /// </summary>
        protected void ConsumeRecvBytes(int nAddRecvSize)
        {
            // Removes the first n bytes and shifts the rest to the front: with 150 buffered and n
            // = 40, the remaining 110 move to index 0; asking for more than is held leaves the
            // buffer unchanged.
            if (recvLength < nAddRecvSize) return;
            recvLength -= nAddRecvSize;
            Array.Copy(recvBuffer, nAddRecvSize, recvBuffer, 0, recvLength);
        }

        protected void ConsumePendingBytes(int nAddRecvSize)
        {
            if (pendingLength < nAddRecvSize)
                return;
            pendingLength -= nAddRecvSize;
            Array.Copy(pendingBuffer, nAddRecvSize, pendingBuffer, 0, pendingLength);
        }
        /// <summary>
        /// 다른 바이트로 바꿔주는 함수
        /// </summary>
        protected byte[] StructToBytes(object obj)
        {
            // Copies the struct through unmanaged memory so the bytes follow its marshalled
            // layout, and the result is exactly Marshal.SizeOf bytes long.
            int strSize = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(strSize);
            Marshal.StructureToPtr(obj, buffer, false);
            byte[] bytes = new byte[strSize];
            Marshal.Copy(buffer, bytes, 0, strSize);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>
        /// Subclass hooks called from FixedUpdate with the buffered bytes; they are expected to
        /// parse complete packets and trim them with the Consume methods.
        /// </summary>
        protected virtual void ProcessRecvBuffer()
        {
        }

        protected virtual void ProcessPendingBuffer()
        {
        }
        /// <summary>
        /// 바이트 보내기 시도
        /// </summary>
        protected void SendBytes(byte[] src, int nBuffer)
        {
            // Recorded before the write so the snapshot shows this packet even when the write
            // fails.
            SaveLastSendPacketInfo(src, nBuffer);
            try
            {
                // Write is synchronous on the calling thread; a missing or unwritable stream, like
                // any exception, starts a retryable disconnect.
                if (m_Stream != null && m_Stream.CanWrite == true)
                {
                    m_Stream.Write(src, 0, nBuffer);
                }
                else
                {
                    HoldemUtility.NoOpTaggedLogD(Name_TAG, "[SEND_SKIP_STREAM_INVALID]" + GetNetworkSnapshot(), false);

                    BeginDisconnect("send skipped because network stream is invalid", true);
                }
            }
            catch (Exception e)
            {
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "[SEND_NG]" + e.ToString(), false);
                HoldemUtility.NoOpTaggedLogD(Name_TAG, "sendType=" + m_nLastSendPacketType + ", sendSize=" + nBuffer, false);
                HoldemUtility.NoOpTaggedLogD(Name_TAG, e.ToString(), false);

                BeginDisconnect("send exception", true, e);
            }
        }

        /// <summary>
        /// Empty handlers for subclasses, each given a pinned packet handle.
        /// </summary>
        protected virtual void RecvLogin(GCHandle pinnedPacket) {}
        protected virtual void RecvRoomInto(GCHandle pinnedPacket) {}
        protected virtual void RecvRoomMake(GCHandle pinnedPacket) {}
        protected virtual void RecvRoomOut(GCHandle pinnedPacket) {}
        private void RecvShop(GCHandle pinnedPacket) { }

        /// <summary>
        /// CS Login 보내기
        /// </summary>
        protected virtual void SendLogin() { }
        /// <summary>
        /// CS RoomInfo 보내기
        /// </summary>
        protected virtual void SendRoomInto() {  }
        protected virtual void SendRoomMake() {}
        protected virtual void SendRoomOut() {}
        protected virtual void HandlePacket(GCHandle pinnedPacket) {}
       
        /// <summary>
        /// Adds the frame time on every call and sends once 4 seconds have built up, then restarts
        /// from zero; the SendPing event calls it too, which adds that frame's time again.
        /// </summary>
        protected virtual void SendPingIfDue()
        {
            pingTimer += Time.deltaTime;
            if (pingTimer >= 4.0f)
            {
                pingTimer = 0f;
                GameProtocol.cs_ping ping = default(GameProtocol.cs_ping);
                // The header size is the marshalled size of the whole ping struct, and the same
                // value is the length passed to SendBytes.
                ping.Header.nSize = Marshal.SizeOf(typeof(GameProtocol.cs_ping));
                ping.Header.nType = 1901;

                SendBytes(StructToBytes(ping), ping.Header.nSize);
            }
        }
    }
}
