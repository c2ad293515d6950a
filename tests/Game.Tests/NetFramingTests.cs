/*
 * Checks that the receive buffer rebuilds whole packages from TCP-style reads, and that NetUtil
 * serialises structs and struct lists into package bodies that read back unchanged. Packages are
 * built with a head and a login struct body, then fed through BaseRecvData and NetPackage.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Xunit;

namespace Game.Tests
{
    // Package framing on the game link and the struct layout through NetUtil.
    public class NetFramingTests
    {
        /// <summary>
        /// Builds a complete package whose first and second commands and account text can be told
        /// apart in the tests below.
        /// </summary>
        static byte[] Package(uint first, uint sec, string account)
        {
            SLoginInfo info = new SLoginInfo { LoginType = 2, cAccount = account, cPassword = "pw", cpsID = 7, versionNo = 1, versionNoLittle = 50 };
            return NetUtil.GetFullPackageMsgBytes(NetUtil.GetPackageHead(first, sec), info);
        }

        static byte[] Slice(byte[] a, int from, int len)
        {
            byte[] r = new byte[len];
            Buffer.BlockCopy(a, from, r, 0, len);
            return r;
        }

        [Fact]
        public void ReplySplitAcrossTwoReadsComesOutWhole()
        {
            BaseRecvData data = new BaseRecvData(true);
            byte[] p = Package(11, 0, "split");
            // The cut falls five bytes into the body, so the head is complete but the package is
            // not. POPOnePacket must return null until the rest arrives.
            int cut = NetPackage.GetPackHeadLength() + 5;
            data.Append(Slice(p, 0, cut), cut);
            Assert.Null(data.POPOnePacket());
            data.Append(Slice(p, cut, p.Length - cut), p.Length - cut);
            byte[] whole = data.POPOnePacket();
            // The popped package equals the whole original, head included, and nothing is left
            // over after it.
            Assert.Equal(p, whole);
            Assert.Null(data.POPOnePacket());
        }

        [Fact]
        public void TwoRepliesInOneReadComeOutInOrder()
        {
            BaseRecvData data = new BaseRecvData(true);
            byte[] a = Package(11, 1, "first");
            byte[] b = Package(12, 2, "second");
            byte[] both = new byte[a.Length + b.Length];
            Buffer.BlockCopy(a, 0, both, 0, a.Length);
            Buffer.BlockCopy(b, 0, both, a.Length, b.Length);
            // Both packages arrive in one append, and they must come out separately and in their
            // original order.
            data.Append(both, both.Length);
            NetPackage first = new NetPackage(data.POPOnePacket());
            NetPackage second = new NetPackage(data.POPOnePacket());
            Assert.Null(data.POPOnePacket());
            Assert.Equal(11u, first.GetCmd());
            Assert.Equal(2u, second.GetSecCmd());
            // The body after the head decodes back to the same struct, including its string field.
            SLoginInfo s = (SLoginInfo)NetUtil.BytesToStruct(second.GetContent(), typeof(SLoginInfo));
            Assert.Equal("second", s.cAccount);
        }

        [Fact]
        public void ArrayBodyReadsBackAsList()
        {
            List<OnLineUserCount> list = new List<OnLineUserCount> { new OnLineUserCount { gameType = 3, userCount = 40 }, new OnLineUserCount { gameType = 9, userCount = 2 } };
            byte[] bytes = NetUtil.GetFullPackageMsgBytes(NetUtil.GetPackageHead(5), list);
            NetPackage pack = new NetPackage(bytes);
            // The list is serialised as its structs back to back. Reading from offset 0 with the
            // element type gives back both items in order.
            List<OnLineUserCount> back = NetUtil.BytesToStructs<OnLineUserCount>(pack.GetContent(), 0, typeof(OnLineUserCount));
            Assert.Equal(2, back.Count);
            Assert.Equal(40, back[0].userCount);
            Assert.Equal(9, back[1].gameType);
        }
    }
}
