/*
 * Tests staff (Tanto) and menu items (Gijutu, Shohin) against a fresh temporary database file for
 * each test. Staff are checked for add, read by Tid, rename and delete by name; menu items for
 * listing under their line number and delete by id.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace bps
{
    public class MasterTests
    {
        readonly string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        /// <summary>
        /// Loads a fresh instance by Tid, so each read reflects the file and not an earlier object.
        /// </summary>
        Tanto Yomi(int tid)
        {
            Tanto t = new Tanto();
            t.Tid = tid;
            t.SearchTn(db);
            return t;
        }

        [Fact]
        public void StaffIsAddedReadRenamedAndDeletedByName()
        {
            new Tanto(0, "山田").Insert(db);
            new Tanto(0, "佐藤").Insert(db);
            Tanto t = new Tanto();
            // The tests expect the first inserted member at index 0.
            int yamada = t.SearchId(db)[0];
            Assert.Equal(2, t.SearchId(db).Count);
            Assert.Equal("山田", Yomi(yamada).Tname);

            Yomi(yamada).Update(db, "tname", "山本");
            Assert.Equal("山本", Yomi(yamada).Tname);

            t.Del(db, "山本");
            Assert.DoesNotContain(yamada, t.SearchId(db));
            Assert.Single(t.SearchId(db));
        }

        [Fact]
        public void MenuItemsAreListedUnderTheirLineAndDeletedById()
        {
            new Gijutu(0, "カット", "3000", "1").Insert(db);
            new Shohin(0, "シャンプー", "1500", "1").Insert(db);

            Gijutu g = new Gijutu().SearchAll(db, "1").Single();
            Shohin s = new Shohin().SearchAll(db, "1").Single();
            Assert.Equal("3000", g.Gijutunaiyok);
            Assert.Equal("1500", s.Shohinnaiyot);
            Assert.Empty(new Gijutu().SearchAll(db, "2"));
            Assert.Empty(new Shohin().SearchAll(db, "2"));
            Gijutu shown = new Gijutu(5, "パーマ", "8000", "2");
            // SearchAll returns a list and leaves the calling instance's own fields as they were.
            shown.SearchAll(db, "1");
            Assert.Equal("パーマ", shown.Gijutunaiyo);
            Shohin shownS = new Shohin(5, "トリートメント", "2000", "2");
            shownS.SearchAll(db, "1");
            Assert.Equal("トリートメント", shownS.Shohinnaiyo);

            g.Del(db, g.Id);
            s.Del(db, s.Id);
            Assert.Empty(new Gijutu().SearchAll(db, "1"));
            Assert.Empty(new Shohin().SearchAll(db, "1"));
        }
    }
}
