/*
 * Checks the UHF RFID device layer against a device file of one reader line and tag lines:
 * opening, setting limits, inventory, and tag read, write, kill and lock. OpenReader writes the
 * file, expects exactly one unopened device and opens it, and each test that opens a reader closes
 * it at its end. Failures come as UhfRfidException, and CauseOf returns its Cause for comparison
 * with UhfRfidResult values or the exception's constants.
 */
using System.Linq;
using Lorvolin.Dormenex.UhfRfid;
using Xunit;

namespace Lorvolin.Dormenex.Tests
{
    public class UhfRfidTests
    {
        private const string Reader = "uhf_reader 30 | 640 | 1 | 0 | 4 | -70";
        /// <summary>
        /// Tag fields are EPC hex, RSSI, kill passcode, access passcode, then bank 2 and bank 3
        /// contents in hex. The tests below read, kill and lock with exactly these values.
        /// </summary>
        private const string Tag1 = "uhf_tag 300833B2DDD9014000000001 | 0x28283C3A | 1234ABCD | 00000000 | E2801105200074A1 | 0000000000000000";
        private const string Tag2 = "uhf_tag 300833B2DDD9014000000002 | 0x30304040 | 00000000 | 5555AAAA | E2801105200074A2 | 48656C6C6F000000";

        private static UhfRfidDevice OpenReader(params string[] lines)
        {
            DeviceFile.Use(lines);
            UhfRfidDevice device = UhfRfidDeviceManager.GetDevices().Single();
            Assert.False(device.IsOpen);
            device.Open();
            return device;
        }

        private static uint CauseOf(System.Action action)
        {
            // Assert.Throws demands exactly UhfRfidException, not a derived type.
            return Assert.Throws<UhfRfidException>(action).Cause;
        }

        [Fact]
        public void ReaderOpensOnceAndCloses()
        {
            UhfRfidDevice device = OpenReader(Reader);
            Assert.True(device.IsOpen);
            Assert.Equal((uint)UhfRfidResult.ALREADY_REGIST, CauseOf(device.Open));
            device.Close();
            Assert.False(device.IsOpen);
        }

        [Fact]
        public void NoReaderGivesNoDevice()
        {
            DeviceFile.Use(Tag1);
            // Tags without a reader line make GetDevices throw NO_DEVICE instead of returning
            // nothing.
            uint cause = CauseOf(() => UhfRfidDeviceManager.GetDevices());
            Assert.Equal((uint)UhfRfidResult.NO_DEVICE, cause);
        }

        [Fact]
        public void SettingsAreKeptSnappedAndClamped()
        {
            UhfRfidDevice device = OpenReader(Reader);
            Assert.Equal(30, device.Power);
            // In-range values are kept, except LinkFrequency, which snaps, turning 100 into 160.
            device.Power = 20;
            device.LinkFrequency = 100;
            device.Miller = 2;
            device.Session = 3;
            device.QBegin = 7;
            device.Sensitivity = -60;
            Assert.Equal(new[] { 20, 160, 2, 3, 7, -60 },
                new[] { device.Power, device.LinkFrequency, device.Miller, device.Session, device.QBegin, device.Sensitivity });

            // 0 rises to 40, 214 becomes 256 and 1000 is capped at 640. Out-of-range values clamp:
            // Miller to 3, Session to 0, QBegin to 15, and Sensitivity to between -87 and -51.
            device.LinkFrequency = 0;
            Assert.Equal(40, device.LinkFrequency);
            device.LinkFrequency = 214;
            Assert.Equal(256, device.LinkFrequency);
            device.LinkFrequency = 1000;
            Assert.Equal(640, device.LinkFrequency);
            device.Miller = 7;
            device.Session = -1;
            device.QBegin = 20;
            device.Sensitivity = -100;
            Assert.Equal(new[] { 3, 0, 15, -87 }, new[] { device.Miller, device.Session, device.QBegin, device.Sensitivity });
            device.Sensitivity = -40;
            Assert.Equal(-51, device.Sensitivity);
            device.Close();
        }

        [Fact]
        public void InventoryGivesEachTagsEpcAndRssi()
        {
            // 200 hex characters make a 100-byte EPC of 0xAA, which must be kept whole. Tags keep
            // file order, and each EPC is parsed two hex characters per byte.
            string longEpc = "uhf_tag " + new string('A', 200) + " | 7 | 00000000 | 00000000 | E280 | 0000";
            UhfRfidDevice device = OpenReader(Reader, Tag1, Tag2, longEpc);
            var tags = device.GetTags();
            Assert.Equal(3, tags.Count);
            Assert.Equal(new byte[] { 0x30, 0x08, 0x33, 0xB2, 0xDD, 0xD9, 0x01, 0x40, 0, 0, 0, 1 }, tags[0].EPC);
            Assert.Equal(0x28283C3A, tags[0].QchRssi_IchRssi);
            Assert.Equal(0x30304040, tags[1].QchRssi_IchRssi);
            Assert.Equal(100, tags[2].EPC.Length);
            Assert.All(tags[2].EPC, b => Assert.Equal(0xAA, b));
            device.Close();
        }

        [Fact]
        public void EmptyFieldEndsInNoTag()
        {
            UhfRfidDevice device = OpenReader(Reader);
            // With no tag present, GetTags throws NO_TAG rather than returning an empty list.
            Assert.Equal((uint)UhfRfidResult.NO_TAG, CauseOf(() => device.GetTags()));
            device.Close();
        }

        [Fact]
        public void SelectedTagIsReadWrittenAndKilled()
        {
            UhfRfidDevice device = OpenReader(Reader, Tag1, Tag2);
            var tags = device.GetTags();
            ushort[] data = new ushort[8];

            // Select picks the tag the following calls act on. Reads fill data from index 0: three
            // words of bank 3, then two words of bank 2, taken from the tag's line.
            tags[1].Select();
            tags[1].Read(data, 3, 0, 3, new byte[4]);
            Assert.Equal(new ushort[] { 0x4865, 0x6C6C, 0x6F00 }, data.Take(3));
            tags[1].Read(data, 2, 0, 2, new byte[4]);
            Assert.Equal(new ushort[] { 0xE280, 0x1105 }, data.Take(2));

            tags[0].Select();
            // Two words written at word offset 1 of bank 3 leave word 0 at 0, so reading three
            // words gives 0, 0xBEEF, 0xCAFE.
            tags[0].Write(new ushort[] { 0xBEEF, 0xCAFE }, 3, 1, new byte[4]);
            tags[0].Read(data, 3, 0, 3, new byte[4]);
            Assert.Equal(new ushort[] { 0, 0xBEEF, 0xCAFE }, data.Take(3));

            // A passcode one byte off Tag1's kill passcode fails, while the exact one removes the
            // tag, leaving only tag 1 in the next inventory.
            Assert.Equal(UhfRfidException.TBERR_UHFRFID_KILL, CauseOf(() => tags[0].Kill(new byte[] { 0x12, 0x34, 0xAB, 0xCE })));
            tags[0].Kill(new byte[] { 0x12, 0x34, 0xAB, 0xCD });
            Assert.Equal(tags[1].EPC, device.GetTags().Single().EPC);
            device.Close();
        }

        [Fact]
        public void LockedBankRefusesWritesWithoutItsPasscode()
        {
            UhfRfidDevice device = OpenReader(Reader, Tag2);
            UhfRfidTag tag = device.GetTags().Single();
            byte[] access = { 0x55, 0x55, 0xAA, 0xAA };
            ushort[] word = { 0x1111 };
            tag.Select();

            // Lock refuses a passcode that differs from the tag's access passcode. Once bank 3 is
            // PasscodeAccessible, writes must carry that passcode.
            Assert.Equal(UhfRfidException.TBERR_UHFRFID_LOCK, CauseOf(() => tag.Lock(LockAction.PasscodeAccessible, 3, new byte[4])));
            tag.Lock(LockAction.PasscodeAccessible, 3, access);
            Assert.Equal(UhfRfidException.TBERR_UHFRFID_MEMORY_LOCKED, CauseOf(() => tag.Write(word, 3, 0, new byte[4])));
            tag.Write(word, 3, 0, access);

            // AlwaysNotAccessible refuses writes even with the passcode, and a later Lock back to
            // Accessible fails too.
            tag.Lock(LockAction.AlwaysNotAccessible, 2, access);
            Assert.Equal(UhfRfidException.TBERR_UHFRFID_MEMORY_LOCKED, CauseOf(() => tag.Write(word, 2, 0, access)));
            Assert.Equal(UhfRfidException.TBERR_UHFRFID_LOCK, CauseOf(() => tag.Lock(LockAction.Accessible, 2, access)));

            // An undefined LockAction value gives PARAM_ERROR.
            Assert.Equal((uint)UhfRfidResult.PARAM_ERROR, CauseOf(() => tag.Lock((LockAction)9, 3, access)));
            device.Close();
        }

        [Fact]
        public void AccessCausesAreDescribedByTheirOwnMessages()
        {
            Assert.Equal("Request not permitted or no tag response to reader.", new UhfRfidException(UhfRfidException.TBERR_UHFRFID_REQ_NOT_ALLOWED).Message);
            Assert.Equal("Request for tag access is failed.", new UhfRfidException(UhfRfidException.TBERR_UHFRFID_ACCESS).Message);
        }
    }
}
