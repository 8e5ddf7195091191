/*
 * Drives ItemListForm as a script would: Open builds and shows a form, and Tick fills
 * Game.PressedKeys and calls Manage() once. The tests check the visible rows, the layout, paging,
 * selection, the ticks in which key presses are reported, and the keys read from ItemListForm.xml.
 * Every test starts without the file and ends with no keys held, so one test's keys or key file
 * can't change another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;
using _ItemListForm;
using Xunit;

// The tests share the stand-in's keyboard and ItemListForm.xml in the working directory
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ItemListFormTests {
    public class ItemListFormTests : IDisposable {
        public ItemListFormTests() {
            // xUnit makes a new instance for each test, so every test starts without the file and
            // its first Open writes the default keys. File.Delete does not throw when the file is
            // missing.
            File.Delete("ItemListForm.xml");
        }

        public void Dispose() {
            // Clears the held keys after each test, so the next test does not start with keys
            // still down.
            Game.PressedKeys.Clear();
            File.Delete("ItemListForm.xml");
        }

        // A form as a script sets it up: items I0.., the rest by fill, SetForm() and open
        private static ItemListForm Open(int count, Action<ItemListForm> fill = null) {
            var form = new ItemListForm();
            form.ItemList.AddRange(Items(0, count));
            // fill runs before SetForm, so the fixed rows and options it sets are part of the
            // first layout.
            if (fill != null) fill(form);
            form.SetForm();
            form.Show();
            return form;
        }

        private static IEnumerable<string> Items(int first, int count) {
            return Enumerable.Range(first, count).Select(i => "I" + i);
        }

        // One tick with just these keys held
        private static bool Tick(ItemListForm form, params Keys[] keys) {
            Game.PressedKeys.Clear();
            // Clear and then UnionWith leaves only these keys held; Tick(form) with no keys
            // releases all of them.
            Game.PressedKeys.UnionWith(keys);
            return form.Manage();
        }

        private static string[] Rows(ItemListForm form) {
            return form.ItemListBox.Items.Select(item => item.DisplayText).ToArray();
        }

        private static GTA.Forms.Button Button(ItemListForm form, string text) {
            // Single throws when no button, or more than one button, has this text.
            return form.Controls.OfType<GTA.Forms.Button>().Single(button => button.Text == text);
        }

        [Fact]
        public void KeysAreWrittenWhenMissingAndReadFromTheFile() {
            var form = Open(3);
            Assert.Contains("<DecisionKey>LShiftKey</DecisionKey>", File.ReadAllText("ItemListForm.xml"));
            Tick(form, Keys.S);
            Assert.Equal(1, form.SelectedIndex);

            // Changes the down key in the file from S to Down. The next Open reads the file, so S
            // no longer moves the selection and Down does.
            File.WriteAllText("ItemListForm.xml", File.ReadAllText("ItemListForm.xml").Replace(">S<", ">Down<"));
            form = Open(3);
            Tick(form, Keys.S);
            Assert.Equal(0, form.SelectedIndex);
            Tick(form, Keys.Down);
            Assert.Equal(1, form.SelectedIndex);
        }

        [Fact]
        public void SetFormLaysOutPageOne() {
            var form = Open(20, f => {
                f.FixedTopItemList.Add("Top");
                f.FixedBottomItemList.Add("Bottom");
                f.ShowNumberOfPage = true;
            });
            // 20 / 16 + 1 = 2 pages of 10
            Assert.Equal(new[] { "Top" }.Concat(Items(0, 10)).Concat(new[] { "Bottom", "Page 1 / 2" }), Rows(form));
            Assert.Equal(0, form.SelectedIndex);
            // 13 rows are Top, 10 items, Bottom and the page row. With a font height of 16 this is
            // 4 + 13 * 17 = 225.
            int listHeight = 4 + 13 * ((int)form.ItemListBox.Font.Height + 1);
            Assert.Equal(new Size(150, listHeight), form.ItemListBox.Size);
            Assert.Equal(new Size(72, (int)form.ItemListBox.Font.Height), Button(form, ">").Size);
            Assert.Equal(new Point(1, listHeight + 3), Button(form, "<").Location);
            Assert.Equal(new Point(77, listHeight + 3), Button(form, ">").Location);
            // With a list height of 225 this is 225 + 16 + 8 + 20 = 269.
            Assert.Equal(new Size(154, listHeight + Button(form, ">").Size.Height + 8 + form.TitleSize), form.Size);
            Assert.Equal(new Point(96, 216), form.Location);
        }

        [Fact]
        public void WithoutAdjustingEveryPageHoldsMaxItemCountRows() {
            // Without adjusting, each page holds 15 rows. Page 2 has I15..I19 and is padded with
            // 10 blank rows.
            var form = Open(20, f => f.AdjustMaxItemCount = false);
            Assert.Equal(Items(0, 15), Rows(form));
            form.SelectedPage = 1;
            Assert.Equal(Items(15, 5).Concat(Enumerable.Repeat("", 10)), Rows(form));
        }

        [Fact]
        public void PageKeysAndButtonsTurnPagesAndWrap() {
            var form = Open(21, f => f.ShowNumberOfPage = true);    // 2 pages of 11
            Tick(form, Keys.S);
            // S moves to row 1 first, so the last assert can check that the row survives the page
            // turns.
            Tick(form, Keys.D);
            Assert.Equal(1, form.SelectedPage);
            Assert.Equal(Items(11, 10).Concat(new[] { "", "Page 2 / 2" }), Rows(form));
            // Releases D, so the next D counts as a new press; on the last page that press wraps
            // to page 1.
            Tick(form);
            Tick(form, Keys.D);
            Assert.Equal(0, form.SelectedPage);
            Tick(form, Keys.A);
            Assert.Equal(1, form.SelectedPage);
            // The buttons turn pages at once when clicked, with no Tick between.
            Button(form, ">").Click(MouseButtons.Left);
            Assert.Equal(0, form.SelectedPage);
            Button(form, "<").Click(MouseButtons.Left);
            Assert.Equal(1, form.SelectedPage);
            Assert.Equal(1, form.SelectedIndex);
        }

        [Fact]
        public void UpDownKeysAndClicksMoveTheSelection() {
            var form = Open(21, f => f.ShowNumberOfPage = true);
            form.SelectedPage = 1;                                  // I11..I20, "", "Page 2 / 2"
            Tick(form, Keys.W);                                     // wraps, over the blank row
            Assert.Equal(9, form.SelectedIndex);
            Assert.True(form.SelectedIndexChange);
            Tick(form, Keys.W);                                     // held: no move
            Assert.Equal(9, form.SelectedIndex);
            Assert.False(form.SelectedIndexChange);
            Tick(form, Keys.S);                                     // over the blank and the page row
            Assert.Equal(0, form.SelectedIndex);

            form.ItemListBox.Click(4, MouseButtons.Right);
            // The click only sets the row. A Tick is needed for Manage to report the change, and
            // only the left click sets DecisionKeyPress.
            Tick(form);
            Assert.Equal(4, form.SelectedIndex);
            Assert.True(form.SelectedIndexChange);
            Assert.False(form.DecisionKeyPress);
            form.ItemListBox.Click(6, MouseButtons.Left);
            Tick(form);
            Assert.Equal(6, form.SelectedIndex);
            Assert.True(form.SelectedIndexChange);
            Assert.True(form.DecisionKeyPress);

            form = Open(21);
            form.SelectedPage = 1;                                  // I11..I20, "" and no row below
            form.ItemListBox.Click(10, MouseButtons.Left);          // the blank row: on, wrapping
            Assert.Equal(0, form.SelectedIndex);
        }

        [Fact]
        public void SelectionIsReadAcrossPagesAndNotOnFixedRows() {
            var form = Open(21, f => {
                f.FixedTopItemList.Add("Top");
                f.FixedBottomItemList.Add("Bottom");
            });
            form.SelectedPage = 1;                                  // Top, I11..I20, "", Bottom
            form.SelectedIndex = 3;
            // Row 0 is Top, so row 3 on page 2 maps to item 11 + 3 - 1 = 13.
            Assert.Equal(13, form.SelectedIndexOfItemList);
            Assert.Equal("I13", form.SelectedItemOfItemList);
            form.SelectedIndex = 0;
            Assert.Equal(-1, form.SelectedIndexOfItemList);
            Assert.Null(form.SelectedItemOfItemList);

            // Row 12 is the Bottom row, which is outside ItemList.
            form.SelectedIndex = 12;
            var stdout = Console.Out;
            var output = new StringWriter();
            // Captures the setter's console message. The finally block restores stdout even if the
            // setter throws.
            Console.SetOut(output);
            try {
                form.SelectedItemOfItemList = "X";
            } finally {
                Console.SetOut(stdout);
            }
            Assert.Equal("Is not selected", output.ToString().Trim());
            Assert.Equal(Items(0, 21), form.ItemList);
        }

        [Fact]
        public void ReplacingTheSelectedItemShowsInItsRow() {
            var form = Open(21);
            form.SelectedPage = 1;
            // Page 2 has no top row, so row 8 maps to item 11 + 8.
            form.SelectedIndex = 8;                                 // I19
            form.SelectedItemOfItemList = "RENAMED";
            Assert.Equal("RENAMED", form.SelectedItemOfItemList);
            Assert.Equal("RENAMED", form.ItemListBox.Items[8].DisplayText);
        }

        [Fact]
        public void ManageReportsKeysOnlyInTheTickTheyGoDown() {
            var form = new ItemListForm();
            form.ItemList.Add("I0");
            form.SetForm();
            Assert.False(Tick(form));                               // not open yet
            // The keys are already down when the form opens, so the first Tick sees them as held
            // and reports no press.
            Game.PressedKeys.UnionWith(new[] { Keys.LShiftKey, Keys.Space });
            form.Show();
            Assert.True(Tick(form, Keys.LShiftKey, Keys.Space));    // held when it opened
            Assert.False(form.DecisionKeyPress);
            Assert.False(form.Other1KeyPress);
            Tick(form);
            // The keys were released in the tick before, so this tick reports them as pressed.
            Tick(form, Keys.LShiftKey, Keys.Space);
            Assert.True(form.DecisionKeyPress);
            Assert.True(form.Other1KeyPress);
            Tick(form, Keys.LShiftKey, Keys.Space);
            Assert.False(form.DecisionKeyPress);
            Assert.False(form.Other1KeyPress);

            // F closes the form, and after that Manage returns false.
            Tick(form, Keys.F);
            Assert.True(form.FormClose);
            Assert.False(Tick(form));
        }

        [Fact]
        public void ClosingClearsTheListsAndOpeningResetsTheState() {
            var form = Open(21, f => {
                f.FixedTopItemList.Add("Top");
                f.FixedBottomItemList.Add("Bottom");
            });
            Assert.True(form.Showing);
            form.SelectedPage = 1;
            // The test expects Close to empty all three lists and the rows and to reset the page;
            // Show then clears FormClose.
            form.Close();
            Assert.True(form.FormClose);
            Assert.False(form.Showing);
            Assert.Empty(form.FixedTopItemList);
            Assert.Empty(form.ItemList);
            Assert.Empty(form.FixedBottomItemList);
            Assert.Empty(form.ItemListBox.Items);
            Assert.Equal(0, form.SelectedPage);

            form.Show();
            Assert.True(form.Showing);
            Assert.False(form.FormClose);
        }
    }
}
