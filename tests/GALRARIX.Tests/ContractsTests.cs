using System;
using System.Collections.Generic;
using System.IO;
using GALRARIX.DataContracts;
using Xunit;

namespace GALRARIX.Tests
{
    public class ContractsTests
    {
        // Bills are protobuf-serialised into the cache and into the broadcast models, so a bill
        // with its lines and dates must come back whole.
        [Fact]
        public void BillInfoWithDocItemsSurvivesProtobufRoundTrip()
        {
            var bill = new BillInfo
            {
                Id = 42,
                Name = "2024-17",
                BillDate = new DateTime(2024, 3, 10, 12, 30, 0),
                DeadTimeForBill = new DateTime(2024, 3, 20),
                PaymentStatus = BillPaymentStatus.PayPartly,
                Type = BillType.BiilContract,
                ContractorId = 5000000000L,
                ContractorName = "ООО Ромашка",
                IsNds = true,
                NdsMode = NdsMode.NdsTop,
                Sum = 300,
                SumNDS = 54,
                SumWithNDS = 354,
                DocItems = new List<DocItem>
                {
                    new DocItem { Id = 1, LocalId = 1, ParentDocumentId = 42, ParentDocumentType = DocType.Bill, Type = DocItemType.Good,
                        Name = "Гвозди", UnitName = "кг", Count = 2.5, Price = 100, PriceWithNDS = 118, NdsType = NdsType.Nds18,
                        Sum = 250, SumNDS = 45, SumWithNDS = 295 },
                    new DocItem { Id = 2, LocalId = 2, ParentDocumentId = 42, ParentDocumentType = DocType.Bill, Type = DocItemType.Service,
                        Name = "Доставка", UnitName = "шт", Count = 1, Price = 50, PriceWithNDS = 59, NdsType = NdsType.Nds18,
                        IsCustomSums = true, Sum = 50, SumNDS = 9, SumWithNDS = 59 }
                }
            };

            BillInfo copy;
            using (var stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, bill);
                stream.Position = 0;
                copy = ProtoBuf.Serializer.Deserialize<BillInfo>(stream);
            }

            Assert.Equal(42, copy.Id);
            Assert.Equal("2024-17", copy.Name);
            Assert.Equal(bill.BillDate, copy.BillDate);
            Assert.Equal(bill.DeadTimeForBill, copy.DeadTimeForBill);
            Assert.Equal(BillPaymentStatus.PayPartly, copy.PaymentStatus);
            Assert.Equal(BillType.BiilContract, copy.Type);
            Assert.Equal(5000000000L, copy.ContractorId);
            Assert.Equal("ООО Ромашка", copy.ContractorName);
            Assert.True(copy.IsNds);
            Assert.Equal(NdsMode.NdsTop, copy.NdsMode);
            Assert.Equal(354, copy.SumWithNDS);
            Assert.Equal(2, copy.DocItems.Count);
            Assert.Equal("Гвозди", copy.DocItems[0].Name);
            Assert.Equal(2.5, copy.DocItems[0].Count);
            Assert.Equal(NdsType.Nds18, copy.DocItems[0].NdsType);
            Assert.Equal(DocType.Bill, copy.DocItems[0].ParentDocumentType);
            Assert.Equal(DocItemType.Service, copy.DocItems[1].Type);
            Assert.True(copy.DocItems[1].IsCustomSums);
            Assert.Equal(59, copy.DocItems[1].SumWithNDS);
        }
    }
}
