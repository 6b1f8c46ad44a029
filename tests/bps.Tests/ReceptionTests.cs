/*
 * Tests Reception against a fresh temporary database file for each test. Uketuke builds one visit
 * with tab-separated technical and product rows. The tests cover search by id list, date range and
 * customer text, single-visit update and delete, and lazy table creation.
 */
using System;
using System.IO;
using Xunit;

namespace bps
{
    public class ReceptionTests
    {
        readonly string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        Reception Uketuke(string kokyakunid, string raitenbi)
        {
            // Two technical rows and their prices are tab-separated, in the same form MainWindow
            // saves.
            return new Reception(0, kokyakunid, raitenbi, "", "", "山田", "10:15", "11:40", "", "カット\tカラー", "3000\t5000", "シャンプー", "1500", "2");
        }

        [Fact]
        public void InsertedVisitIsFoundByIdAndDateRange()
        {
            Uketuke("1", "2026/12/14").Insert(db);

            Reception rc = new Reception();
            Assert.Single(rc.SearchId(db));
            // A one-day range that starts and ends on the visit date finds it, so both ends are
            // inclusive.
            Assert.Equal(rc.SearchId(db), rc.SearchId(db, "2026/12/14", "2026/12/14"));
            Assert.Empty(rc.SearchId(db, "2026/12/15", "2026/12/31"));
        }

        [Fact]
        public void UpdateChangesTheColumnOfThatVisit()
        {
            Uketuke("1", "2026/12/14").Insert(db);
            // Two identical visits show that Update and Del touch only the visit with rc.Uid.
            Uketuke("1", "2026/12/14").Insert(db);
            Reception rc = new Reception();
            rc.Uid = rc.SearchId(db)[0];

            rc.Update(db, "raitenbi", "2026/11/30");

            Assert.Equal(new[] { rc.Uid }, rc.SearchId(db, "2026/11/01", "2026/11/30"));
            // The untouched twin still matches the old date.
            Assert.Single(rc.SearchId(db, "2026/12/14", "2026/12/14"));
        }

        [Fact]
        public void DelRemovesOnlyThatVisit()
        {
            Uketuke("1", "2026/12/14").Insert(db);
            Uketuke("1", "2026/12/14").Insert(db);
            Reception rc = new Reception();
            rc.Uid = rc.SearchId(db)[0];

            rc.Del(db);

            Assert.DoesNotContain(rc.Uid, rc.SearchId(db));
            Assert.Single(rc.SearchId(db));
        }

        [Fact]
        public void TextSearchFindsVisitsByCustomerNameOrPhone()
        {
            Customer cs = new Customer(0, "やまだ", "山田花子", "", "", "女", "", "", "", "", "", "090-1111-2222", "", "", "", "", "", "", "", "", 0);
            cs.Insert(db, false);
            Uketuke(cs.Nid.ToString(), "2026/12/14").Insert(db);
            // Nid 999 belongs to no customer, so text searches can never return this visit.
            Uketuke("999", "2026/12/14").Insert(db);
            Reception rc = new Reception();

            // Text search goes through the linked customer: part of the name here, part of the
            // phone on the next line.
            Assert.Single(rc.SearchId(db, "花子"));
            Assert.Equal(rc.SearchId(db, "花子"), rc.SearchId(db, "1111"));
            Assert.Empty(rc.SearchId(db, "鈴木"));
        }

        [Fact]
        public void TableExistsOnlyAfterTheFirstInsert()
        {
            Database d = new Database(db);
            // No table exists before anything has been saved.
            Assert.False(d.tableExists("reception"));

            Uketuke("1", "2026/12/14").Insert(db);

            Assert.True(d.tableExists("reception"));
            // Inserting a visit creates only the reception table.
            Assert.False(d.tableExists("customer"));
        }
    }
}
