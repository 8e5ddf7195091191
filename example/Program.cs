/*
 * Runs an ItemListForm as a console loop. The command-line arguments become the list items, a
 * fixed "Close" row goes below them, and the page number is shown. For each input line the program
 * sets the keys or sends a click, then runs Manage(). It then prints the visible rows with the
 * selected one in brackets and acts on the decision, Other1 and close flags. The loop ends when
 * input runs out or FormClose is set.
 */
using GTA;
using System;
using System.Linq;
using System.Windows.Forms;
using _ItemListForm;

namespace Example {
    // スクリプトとプレイヤーの代わり 標準入力の1行が1 tick
    // 行の単語はその tick に押されているキー  "click N" は N 行目、"click >" "click <" はボタンをクリック
    public static class Program {
        public static void Main(string[] args) {
            var form = new ItemListForm();
            form.ItemList.AddRange(args);
            form.FixedBottomItemList.Add("Close");
            form.ShowNumberOfPage = true;
            form.SetForm();
            form.Show();

            string line;
            while ((line = Console.ReadLine()) != null) {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Keys not named on this line count as released, so a key named on two lines in a
                // row stays held and is not pressed twice.
                Game.PressedKeys.Clear();
                int row;
                if (words.Length == 2 && words[0] == "click") {
                    if (int.TryParse(words[1], out row)) {
                        // Listbox.Click sets SelectedIndex to the row before it raises MouseDown,
                        // so the form already sees the new selection when it handles the click.
                        form.ItemListBox.Click(row, MouseButtons.Left);
                    } else {
                        // First throws if no button has this text, so an unknown word after
                        // "click" ends the program with an exception.
                        form.Controls.OfType<GTA.Forms.Button>().First(button => button.Text == words[1]).Click(MouseButtons.Left);
                    }
                } else {
                    foreach (string word in words) {
                        // Parsing ignores case, so "s" gives Keys.S; a word that names no key
                        // throws.
                        Game.PressedKeys.Add((Keys)Enum.Parse(typeof(Keys), word, true));
                    }
                }

                // Manage has to run after the keys and clicks are set, so that it reads this
                // tick's input.
                form.Manage();
                Console.WriteLine(string.Join(" | ", form.ItemListBox.Items.Select((item, i) =>
                    i == form.SelectedIndex ? "[" + item.DisplayText + "]" : item.DisplayText)));

                if (form.DecisionKeyPress) {
                    // "Close" の行は ItemList の外
                    if (form.SelectedIndexOfItemList < 0) {
                        form.Close();
                    } else {
                        Console.WriteLine("Chose " + form.SelectedItemOfItemList);
                    }
                }
                if (form.Other1KeyPress) {
                    // On the Close row the getter gives null, so the value becomes " *". The tests
                    // show the setter then only prints "Is not selected".
                    form.SelectedItemOfItemList = form.SelectedItemOfItemList + " *";
                }
                if (form.FormClose) {
                    Console.WriteLine("The form is closed");
                    return;
                }
            }
        }
    }
}
