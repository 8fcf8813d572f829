/*
 * Sends a ranking request to an HTTP endpoint and turns the XML reply into a RankListRoot. Request
 * writes the player's fields into a packet and hands it to Encrypt, which encrypts it with an AES
 * key and IV chosen from a KeyTable and puts a header with lengths and key indices in front.
 * Request then posts the result through WWW2. The owner must call Update regularly, because only
 * Update notices that the transfer has finished and calls ParseRankList. ParseRankList fills
 * RankListRoot and clears _www. _www is the state these calls share, and it allows only one
 * request in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JalraZo.Buffer;
using JalraZo.Net;
using JalraZo.Security;
using UnityEngine;

namespace Assets.Scripts
{
	/// <summary>
	/// Root of the ranking reply: MyStage and MyRank are read from XML attributes and RankList from
	/// child elements. The constructor's defaults mean that any value missing from the reply stays
	/// at 0 or as an empty list.
	/// </summary>
	[XmlRoot] public class RankListRoot
    {
        public RankListRoot()
        {
            MyStage  = 0;
            MyRank   = 0;
            RankList = new List<RankInfo>();
        }

        [XmlAttribute] public int MyStage { get; set; }
        [XmlAttribute] public int MyRank  { get; set; }
        public List<RankInfo> RankList { get; set; }

        /// <summary>
        /// Writes a header line followed by one line per entry. For example, MyStage 5, MyRank 3
        /// and a single entry give "Player : 5(3)\n" plus that entry's line.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Format("Player : {0}({1})\n", MyStage, MyRank);
            foreach (var item in RankList)
            {
                ret += item.ToString();
            }
            return ret;
        }
    }

	/// <summary>
	/// One row of the ranking list. The constructor gives empty strings instead of null when the
	/// reply leaves out Name or UserInfo.
	/// </summary>
	[Serializable] public class RankInfo
    {
        public RankInfo()
        {
            Name     = string.Empty;
            Stage    = 0;
            Rank     = 0;
            UserInfo = string.Empty;
        }

        public string Name     { get; set; }
        public int    Stage    { get; set; }
        public int    Rank     { get; set; }
        public string UserInfo { get; set; }

        public override string ToString()
        {
            // For example, Rank 3, Name "A", Stage 12 and UserInfo "x" format as "3.A : 12.x\n".
            return string.Format("{0}.{1} : {2}.{3}\n", Rank, Name, Stage, UserInfo); ;
        }
    }

    public class RankingHandler
    {
        /// <summary>
        /// Non-null while a request is in flight. Request refuses to start while it is set, and
        /// ParseRankList clears it on every path.
        /// </summary>
        private WWW2 _www;
        /// <summary>
        /// Indexed by the header's KeyIndex and IvIndex to supply the AES key and IV for each
        /// request.
        /// </summary>
        private KeyTable _key_table = new KeyTable();

        public string      Url { get; set; }
        /// <summary>
        /// Becomes null after an empty reply. It keeps its previous value when the transfer reports
        /// an error or the XML cannot be parsed.
        /// </summary>
        public RankListRoot RankListRoot { get; set; }

        /// <summary>
        /// Polls the transfer. It does nothing while idle or still downloading, and it parses the
        /// reply exactly once, because ParseRankList clears _www.
        /// </summary>
        public void Update()
        {
            if (_www == null)
                return;

            if (_www.isDone == false)
                return;

            ParseRankList();
        }

        /// <summary>
        /// Logs and returns without doing anything if a request is already pending, if Url is
        /// unset, or if encryption fails. The order of the Write calls fixes the layout of the
        /// packet body.
        /// </summary>
        public void Request(string id, string name, int stage, string user_info)
        {
            Debug.Log(string.Format("RequestRanking, id : {0} / name : {1} / stage : {2} / user_info : {3}",
                id, name, stage, user_info));

            if (_www != null)
            {
                Debug.Log("Request Failed, Prev Request is not end");
                return;
            }

            if (string.IsNullOrEmpty(Url))
            {
                Debug.Log("Request Failed, Url is null or empty");
                return;
            }

            int unknown = 104;

            var req = new Packet(2698);
            req.Write(unknown);
            req.Write(id);
            req.Write(name);
            req.Write(stage);
            req.Write(user_info);

            byte[] enc_buf = null;
            if (Encrypt(req, out enc_buf) == false)
            {
                return;
            }

            // _www is assigned only after encryption succeeds, so every failed attempt leaves the
            // handler idle and ready for the next Request.
            _www = new WWW2(Url, enc_buf);
        }
		
	    // sequence index를 암호화해야 하는데 8바이트로 해서 넘기면 서버에서 잘못 파싱하고 있다.
	    // 그래서 아래의 Encrypt를 사용하고 있지만 최초의 시퀀스의 초기값을 4byte로 처리해줘야 함.

        public bool Encrypt(Packet source_packet, out byte[] dest_buffer)
        {
            // On a false result, dest_buffer may be null or an array that is only partly filled.
            // Callers should therefore act only on the return value.
            dest_buffer = null;

            try
            {
                // 암호화 헤더
                var enc_header = new EncHeader();
                // The length is taken before Build() is called and is stored as a ushort, so the
                // header can describe at most 65535 bytes.
                enc_header.OrgLength     = (ushort)source_packet.Length;
                // Unity's integer Random.Range excludes its upper bound, so each index falls in
                // 0..998. The key and IV indices are drawn independently, and both must be valid
                // KeyTable indices.
                enc_header.KeyIndex      = (ushort)UnityEngine.Random.Range(0, 999);
                enc_header.IvIndex       = (ushort)UnityEngine.Random.Range(0, 999);

                // 서버에 보낼 패킷을 완성한다.
                source_packet.Build();

                // 송신 버퍼를 얻기 위해 대칭키 암호화 메세지를 생성한다.
                AESCipher cipher      = null;
                byte[]    enc_pk_buf = null;
                try
                {
                    // Encrypts the built packet starting at ReadPos for Length bytes. Any
                    // exception here, including a bad table index, ends in a false return.
                    cipher = new AESCipher(_key_table[enc_header.KeyIndex], _key_table[enc_header.IvIndex]);
                    cipher.Encrypt(out enc_pk_buf, source_packet.Buffer, source_packet.ReadPos, source_packet.Length);
                }
                catch (Exception e)
                {
                    Debug.Log(string.Format("Encrypt Failed, message : {0}", e.Message));
                    return false;                    
                }

                // The ciphertext length is known only after encryption, which is why this header
                // field is filled last.
                enc_header.EncLength = (ushort)enc_pk_buf.Length;

                // 암호화 헤더 바이트 배열에 넣어준다.
                enc_header.Crypt();

                // 새로들어갈 헤더+body 새로운 buffer 생성
                dest_buffer = new byte[Constant.ENC_HEADER_SIZE + enc_pk_buf.Length];

                // 패킷 헤더 바이트 배열에 넣어준다
                try
                {
                    // Header layout, in the machine's byte order: bytes 0-1 OrgLength, 2-3
                    // EncLength, 4-5 KeyIndex, 6-7 IvIndex, 8-11 SequenceIndex. The values copied
                    // are the ones left after Crypt() runs.
                    Array.Copy(BitConverter.GetBytes(enc_header.OrgLength),       0, dest_buffer, 0, 2);
                    Array.Copy(BitConverter.GetBytes(enc_header.EncLength),       0, dest_buffer, 2, 2);
                    Array.Copy(BitConverter.GetBytes(enc_header.KeyIndex),        0, dest_buffer, 4, 2);
                    Array.Copy(BitConverter.GetBytes(enc_header.IvIndex),         0, dest_buffer, 6, 2);
                    Array.Copy(BitConverter.GetBytes(enc_header.SequenceIndex),   0, dest_buffer, 8, 4);
                }
                catch ( Exception e )
                {
                    Debug.Log(string.Format("Encrypt Failed, message : {0}", e.Message));
                    return false;
                }

                // 패킷 배열에 암호화된 메세지를 넣어준다.
                try
                {
                    // The ciphertext follows directly after the header, starting at
                    // ENC_HEADER_SIZE.
                    enc_pk_buf.CopyTo(dest_buffer, Constant.ENC_HEADER_SIZE);
                }
                catch ( Exception e )
                {
                    Debug.Log(string.Format("Encrypt Failed, message : {0}", e.Message));
                    return false;
                }

                return true;
            }
            catch ( Exception e )
            {
                Debug.Log(string.Format("Encrypt Failed, message : {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Expects _www to be set and finished, which is what Update checks before calling it.
        /// </summary>
        public void ParseRankList()
        {
            // A transport error clears the pending request and leaves the previous RankListRoot in
            // place.
            if (_www.error != null)
            {
                Debug.Log(string.Format("Parsing Failed, message : {0}", _www.error));
                _www = null;
                return;
            }

            Debug.Log("recv bytes : " + _www.bytes.Length);

            try
            {
                // Trim makes a reply of only whitespace count as empty.
                string xml = Encoding.UTF8.GetString(_www.bytes).Trim();
                if (0 >= xml.Length)
                {
                    // The finally block still runs after this return, so _www is cleared here as
                    // well.
                    RankListRoot = null;
                    return;
                }

                StringReader textReader = new StringReader(xml);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are rejected and no external resources are resolved while the reply is
                // read.
                readerSettings.ProhibitDtd = true;
                readerSettings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);
                var serializer = new XmlSerializer(typeof(RankListRoot));
                // A successful parse replaces RankListRoot. If Deserialize throws, the catch block
                // only logs, and the old value remains.
                RankListRoot   = (RankListRoot)serializer.Deserialize(xmlReader);

                Debug.Log(string.Format("Recv Data, MyRank : {0}, MyScore : {1}", RankListRoot.MyRank, RankListRoot.MyStage));

            }
            catch (Exception e)
            {
                Debug.Log(string.Format("Parsing Failed, message : {0}", e.Message));
            }
            finally
            {
                // Clearing _www here lets Update stop polling and lets Request accept a new call.
                _www = null;
            }
        }
    }
}
