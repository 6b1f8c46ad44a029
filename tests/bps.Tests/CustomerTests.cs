/*
 * Tests Customer insert, read, search, update and delete against a new temporary database file.
 * xUnit creates a fresh class instance for each test, so every test gets its own empty file.
 * Toroku inserts a customer with fixed details apart from id, name and postcode. Raiten adds a
 * visit linked to a customer's Nid, which the date-range searches need.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace bps
{
    public class CustomerTests
    {
        readonly string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        Customer Toroku(int id, string name, string yubinbango, bool idon)
        {
            // The birthday is entered as "1990-5-3" so the test can check that it is read back
            // normalized.
            Customer cs = new Customer(id, "ふりがな", name, "会社員", "釣り", "男", "紹介", yubinbango, "東京都", "", "", "03-1234-5678", "", "", "1990-5-3", "", "", "", "30", "VIP", 0);
            cs.Insert(db, idon);
            return cs;
        }

        void Raiten(Customer cs, string raitenbi)
        {
            // Links the visit through the customer's Nid as text; all other visit fields are
            // empty.
            new Reception(0, cs.Nid.ToString(), raitenbi, "", "", "", "", "", "", "", "", "", "", "").Insert(db);
        }

        [Fact]
        public void InsertKeepsATypedIdOrTakesTheNextAndSearchCsReadsItBack()
        {
            // In an empty database, typed id 7 with idon false becomes 1, which is the maximum
            // plus one.
            Customer first = Toroku(7, "田中", "1000003", false);
            Toroku(41, "佐藤", "1000001", true);
            // Id 41 is now the maximum, so this id 7 without idon becomes 42.
            Customer next = Toroku(7, "鈴木", "1000002", false);

            Customer cs = new Customer();
            cs.Nid = next.Nid;
            cs.SearchCs(db);

            Assert.Equal(new[] { 1, 41, 42 }, new Customer("").SearchP(db).Select(c => c.Id));
            // Three inserts advance Nid by one each, so the third Nid is the first plus 2.
            Assert.Equal(first.Nid + 2, next.Nid);
            Assert.Equal(42, cs.Id);
            Assert.Equal("鈴木", cs.Name);
            Assert.Equal("1990/05/03", cs.Tanjobi);
            Assert.Equal("VIP", cs.Kubun);
        }

        [Fact]
        public void SearchIdMatchesIdPostcodeOrTextAndEmptyListsAll()
        {
            Customer a = Toroku(12, "佐藤", "1000001", true);
            Customer b = Toroku(20, "鈴木", "5550034", true);

            // Both customers share a phone number containing "12", yet only a is expected, found
            // by its id.
            Assert.Equal(new[] { a.Nid }, new Customer("12").SearchId(db));
            // "5500" is part of b's postcode 5550034.
            Assert.Equal(new[] { b.Nid }, new Customer("5500").SearchId(db));
            Assert.Equal(new[] { b.Nid }, new Customer("鈴").SearchId(db));
            Assert.Equal(new[] { a.Nid, b.Nid }, new Customer("").SearchId(db));
        }

        [Fact]
        public void SearchIdByVisitDateListsEachVisitorOnce()
        {
            Customer a = Toroku(1, "佐藤", "", true);
            Customer b = Toroku(2, "鈴木", "", true);
            Raiten(a, "2026/12/01");
            Raiten(a, "2026/12/02");
            Raiten(b, "2026/11/30");

            // a's two visits in the range give one entry, and b's visit on 11/30 falls before the
            // range.
            Assert.Equal(new[] { a.Nid }, new Customer().SearchId(db, "2026/12/01", "2026/12/31"));
        }

        [Fact]
        public void ListsOrderByIdAndKeepToTheRangeOrTheNewest()
        {
            Toroku(1, "佐藤", "", true);
            Toroku(2, "鈴木", "", true);
            Toroku(3, "高橋", "", true);
            Customer cs = new Customer("");

            // Search lists ids descending and SearchP ascending. Ranges include both ends, and
            // Search with one number returns that many of the highest ids.
            Assert.Equal(new[] { 3, 2, 1 }, cs.Search(db).Select(c => c.Id));
            Assert.Equal(new[] { 1, 2, 3 }, cs.SearchP(db).Select(c => c.Id));
            Assert.Equal(new[] { 2, 1 }, cs.Search(db, "1", "2").Select(c => c.Id));
            Assert.Equal(new[] { 2, 3 }, cs.SearchP(db, "2", "3").Select(c => c.Id));
            Assert.Equal(new[] { 3, 2 }, cs.Search(db, "2").Select(c => c.Id));
            // Listing does not change the instance the search ran on.
            Assert.Equal(0, cs.Id);
        }

        [Fact]
        public void SearchKikanListsVisitorsLatestVisitFirstOrById()
        {
            Customer a = Toroku(1, "佐藤", "", true);
            Customer b = Toroku(2, "鈴木", "", true);
            Toroku(3, "高橋", "", true);
            Raiten(a, "2026/12/01");
            Raiten(b, "2026/12/05");

            // SearchKikan orders by latest visit, so b's 12/05 comes before a's 12/01. Customer 3
            // has no visit and is left out.
            Assert.Equal(new[] { 2, 1 }, new Customer().SearchKikan(db, "2026/12/01", "2026/12/31").Select(c => c.Id));
            Assert.Equal(new[] { 1, 2 }, new Customer().SearchKikanP(db, "2026/12/01", "2026/12/31").Select(c => c.Id));
        }

        [Fact]
        public void UpdateWritesAListedColumnAndRefusesOthers()
        {
            Customer cs = Toroku(1, "佐藤", "", true);

            cs.Update(db, "name", "佐藤一郎");
            // The column text is not one of the listed names, so nothing is written and kubun
            // stays VIP.
            cs.Update(db, "name = 'x', kubun", "y");

            Customer yomi = new Customer();
            yomi.Nid = cs.Nid;
            yomi.SearchCs(db);
            Assert.Equal("佐藤一郎", yomi.Name);
            Assert.Equal("VIP", yomi.Kubun);
        }

        [Fact]
        public void DelRemovesOneCustomerOrAnIdRange()
        {
            Customer a = Toroku(1, "佐藤", "", true);
            Toroku(2, "鈴木", "", true);
            Toroku(3, "高橋", "", true);
            Customer d = Toroku(4, "田中", "", true);

            a.Del(db);
            Assert.Equal(new[] { 2, 3, 4 }, new Customer("").SearchP(db).Select(c => c.Id));

            // Removes ids 2 and 3 inclusive, which leaves only d.
            new Customer().Del(db, "2", "3");
            Assert.Equal(new[] { d.Nid }, new Customer("").SearchId(db));
        }
    }
}
