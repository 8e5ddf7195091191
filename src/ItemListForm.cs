/*
 * Shows a paged, keyboard- and mouse-driven item menu on a GTA.Forms form, with key bindings read
 * from ItemListForm.xml (the file is created with defaults if it is missing). The caller fills
 * FixedTopItemList, ItemList and FixedBottomItemList, calls SetForm to work out the paging and the
 * layout, and then calls Manage once per tick while the form is open. Manage reads the keys and
 * moves the selection through the SelectedIndex and SelectedPage setters. Those setters rebuild
 * the list box rows, wrap around at both ends and skip rows with empty text. The caller reads the
 * results through one-shot flags such as DecisionKeyPress and SelectedIndexChange. Closing the
 * form clears all three lists, so they must be filled again before the next SetForm.
 */
using GTA;
using GTA.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace _ItemListForm {
    // フォームを継承
    public class ItemListForm : GTA.Forms.Form {
        /// <summary>
        /// Pixel padding used across the layout: it is added to the list box height and the form
        /// width, and it sets the gap between the two buttons.
        /// </summary>
        private const int CONTROL_OFFSET = 4;
        /// <summary>
        /// Small pixel inset for the prev/next buttons from the form edges.
        /// </summary>
        private const int BUTTON_OFFSET = 1;

        /// <summary>
        /// Key bindings, loaded or created once in the constructor and read on every Manage call.
        /// </summary>
        private Setting _Setting;

        // フォームは表示されているか
        private bool _Showing = false;
        // ページ数
        private int _PageCount;

        // キー入力の判定用
        private bool _MoveUpKeyPress;
        private bool _MoveDownKeyPress;
        private bool _MoveRightKeyPress;
        private bool _MoveLeftKeyPress;

        // 0=押されていない 1=押された瞬間 2=押され続けている
        private byte _DecisionKeyPress;
        // 取り消しキーが押されているか
        private bool _CancelKeyPress;
        // 0=押されていない 1=押された瞬間 2=押され続けている
        private byte _Other1KeyPress;


        // マウスでフォームのXボタンが押された
        private bool _FormClose;


        // リストボックス
        private Listbox _ItemListBox;
        // 次へ
        private GTA.Forms.Button _NextButton;
        // 前へ
        private GTA.Forms.Button _PrevButton;

        // 上に常に表示されるアイテムのリスト
        private List<string> _FixedTopItemList;
        // アイテムのリスト 毎ページで表示する数は_MaxItemCountの値に依存する
        private List<string> _ItemList;
        // 下に常に表示されるアイテムのリスト
        private List<string> _FixedBottomItemList;


        // 選択中のページ数
        private int _SelectedPage;

        // 自動調節される毎ページの最大アイテム数 _ItemListに格納されている項目数をページの数で割った数
        // この値で_ItemListを管理
        private int _AdjustedMaxItemCount;

        // ページ数を表示する行があるか
        private bool _ShowNumberOfPage;



        // 選択中のインデックスが変更されたか
        private bool _SelectedIndexChange;


        // マウスクリック判定
        private bool _MouseSelect;    // マウスクリックで選択が変更されたかを判定
        /// <summary>
        /// Both mouse flags are consumed on read: SelectedIndexChange clears _MouseSelect and
        /// DecisionKeyPress clears _MouseDecision, so each click is reported once.
        /// </summary>
        private bool _MouseDecision;  // マウスクリックで決定されたかを判定

        // 前回選択されていたインデックス
        private int _BeforeSelectedIndex;




        // defaltで決められた数通りのアイテム数にする
        private bool _AdjustMaxItemCount = true;
        // defaltで依存される最大アイテム数
        private int _MaxItemCount = 15;

        // デフォルトのリストの大きさ
        private int _DefaultWidth = 150;
        // デフォルトのフォームの位置
        private float _DefaultLocationX = 0.075f;
        private float _DefaultLocationY = 0.3f;


        /// <summary>
        /// Public fields so that XmlSerializer can round-trip the bindings; the values are
        /// System.Windows.Forms.Keys names.
        /// </summary>
        public class Setting
        {
            //キー割り当て
            public Keys MoveUpKey;                 // 選択中の項目を上に変更
            public Keys MoveDownKey;               // 選択中の項目を下に変更
            public Keys MoveRightKey;              // ページを進める
            public Keys MoveLeftKey;               // ページを戻す

            //ボタン割り当て
            public Keys DecisionKey;               // 決定キー
            public Keys CancelKey;                 // 取り消しキー
            /// <summary>
            /// Tracked by Manage like the decision key and reported through Other1KeyPress, but the
            /// form itself takes no action on it.
            /// </summary>
            public Keys Other1Key;
        }



        // コンストラクタ　フォーム作るのにリストボックス作ってページ作ってとかいろいろ処理
        public ItemListForm() {

            // Relative path, so the file is looked up in the process's current working directory.
            if (File.Exists("ItemListForm.xml"))
            {
                var serializer = new XmlSerializer(typeof(Setting));
                // If the file exists but is not a valid Setting document, Deserialize throws and
                // the constructor fails.
                var fs1 = new FileStream("ItemListForm.xml", FileMode.Open);
                _Setting = (Setting)serializer.Deserialize(fs1);
                fs1.Close();
            }
            else
            {
                // Defaults are saved right away so that the file exists on the next run and can be
                // edited.
                _Setting = new Setting();
                _Setting.MoveUpKey = Keys.W;
                _Setting.MoveDownKey = Keys.S;
                _Setting.MoveRightKey = Keys.D;
                _Setting.MoveLeftKey = Keys.A;

                //ボタン割り当て
                _Setting.DecisionKey = Keys.LShiftKey;
                _Setting.CancelKey = Keys.F;
                _Setting.Other1Key = Keys.Space;

                var serializer = new XmlSerializer(typeof(Setting));
                var fs1 = new FileStream("ItemListForm.xml", FileMode.Create);
                serializer.Serialize(fs1, _Setting);
                fs1.Close(); 
            }

            // Only the controls are created here; their sizes and positions are set later in
            // SetForm.
            _ItemListBox = new Listbox();
            _ItemListBox.Border = false;
            _ItemListBox.MouseDown += this._ItemListBox_MouseDown;
            Controls.Add(_ItemListBox);

            _NextButton = new GTA.Forms.Button();
            _NextButton.Text = ">";
            _NextButton.MouseDown += this._NextButton_MouseDown;
            Controls.Add(_NextButton);

            _PrevButton = new GTA.Forms.Button();
            _PrevButton.Text = "<";
            _PrevButton.MouseDown += this._PrevButton_MouseDown;
            Controls.Add(_PrevButton);

            _FixedTopItemList = new List<string>();
            _ItemList = new List<string>();
            _FixedBottomItemList = new List<string>();

            // スクリーンの中央にフォームを設置
            StartPosition = GTA.FormStartPosition.CenterScreen;

            // フォームが開いたら Opened イベント
            Opened += new EventHandler(ItemListForm_Opened);
            // フォームが閉じられたら Closed イベント
            Closed += new EventHandler(ItemListForm_Closed);
        }


        #region prev、nextButton
        // prevButton
        private void _PrevButton_MouseDown(object sender, GTA.MouseEventArgs e) {
            // The SelectedPage setter wraps (page 0 goes to the last page) and rebuilds the rows.
            SelectedPage -= 1;        // 前のページに
            _MouseSelect = true;    // true マウスクリックで選択
        }

        // nextButton
        private void _NextButton_MouseDown(object sender, GTA.MouseEventArgs e) {
            SelectedPage += 1;        // 次のページに
            _MouseSelect = true;    // true マウスクリックで選択
        }
        #endregion

        #region ItemListBox
        // リストボックスをクリック
        private void _ItemListBox_MouseDown(object sender, GTA.MouseEventArgs e) {

            // 左クリックが押された場合
            if (e.Button == MouseButtons.Left) {
                // A left click both picks a row and counts as a decision, which DecisionKeyPress
                // reports once.
                _MouseDecision = true;    // true でマウスで決定されたとする

                int offset;

                // SelectedIndexが前より小さいなら -1 それ以外なら 1 の数値を offset へ代入
                if (_ItemListBox.SelectedIndex < _BeforeSelectedIndex)
                {
                    offset = -1;
                }
                else
                {
                    offset = +1;
                }

                //_ShowNumberOfPageはページ数の行がItemListBoxにあるか
                int adjustIndex;
                // ページ数の行があればその行は選択対象から外す
                if (_ShowNumberOfPage)
                {
                    // Highest row that may be selected: the last row, or the one before it when
                    // the last row is the "Page n / N" line.
                    adjustIndex = _ItemListBox.Items.Count - 2;
                }
                else{
                    adjustIndex = _ItemListBox.Items.Count - 1;
                }

                // SelectedIndexが0未満だったら
                if (_ItemListBox.SelectedIndex < 0)
                {
                    // 最後の選択可能な行にする
                    _ItemListBox.SelectedIndex = adjustIndex;
                }
                else
                {
                    // 選択可能な行を超えていたら
                    if (_ItemListBox.SelectedIndex > adjustIndex)
                    {
                        // SelectedIndexの値は0になる
                        _ItemListBox.SelectedIndex = 0;
                    }
                }

                // SelectedItemのテキストが"" である間 SelectedIndexに offsetの値を加算
                while (_ItemListBox.SelectedItem.DisplayText == "")
                {
                    // Walks past empty rows in the direction of the click, wrapping to row 0 past
                    // adjustIndex.
                    _ItemListBox.SelectedIndex += offset;
                    // 選択可能な行を超えていたら SelectedIndexの値は0になる
                    if (_ItemListBox.SelectedIndex > adjustIndex)
                    {
                        _ItemListBox.SelectedIndex = 0;
                    }
                }
                // _BeforeSelectedIndexとSelectedIndex値が違うとき
                if (_BeforeSelectedIndex != SelectedIndex)
                {
                    // A change is flagged only when the click actually landed on a different row.
                    _MouseSelect = true;    // true でマウスで選択
                }
            }
            else
            {
                // A non-left button flags a selection change but never a decision.
                _MouseSelect = true;        // true でマウスで選択
            }

            // SelectedIndexにマウスで左クリックしているアイテムが選択される
            SelectedIndex = _ItemListBox.SelectedIndex;
        }
        #endregion

        #region OnOpen
        /// <summary>
        /// Resets the per-open state so that input from before the form opened is not read as
        /// fresh.
        /// </summary>
        private void ItemListForm_Opened(object sender, EventArgs e) {
            // 物理的に表示されている状態にする
            _Showing = true;
            // キーが押されていない状態にする
            _MoveUpKeyPress = false;
            _MoveDownKeyPress = false;
            _MoveRightKeyPress = false;
            _MoveLeftKeyPress = false;

            // 決定キー キーが押されていれば
            if (Game.isKeyPressed(_Setting.DecisionKey))
            {
                // A decision key already held when the form opens starts at 2, so it does not
                // count as a new press until it is released and pressed again.
                _DecisionKeyPress = 2;	// Decision は 2
            }
            else
            {
                _DecisionKeyPress = 0;	// そうでなければ Decision は 0
            }
            if (Game.isKeyPressed(_Setting.CancelKey))
            {
                // Likewise, a cancel key held while opening does not close the form at once.
                _CancelKeyPress = true;
            }
            else
            {
                _CancelKeyPress = false;
            }
            if (Game.isKeyPressed(_Setting.Other1Key))
            {
                _Other1KeyPress = 2;
            }
            else
            {
                _Other1KeyPress = 0;
            }

            // Clears any click left over from a previous showing.
            _MouseSelect = false;
            _MouseDecision = false;

            _FormClose = false;
            _SelectedIndexChange = false;
        }
        #endregion

        #region OnClose
        /// <summary>
        /// Empties all item lists and rows, so the caller must refill them and call SetForm again
        /// after reopening.
        /// </summary>
        private void ItemListForm_Closed(object sender, EventArgs e) {
            _Showing = false;
            _FormClose = true;
            _FixedTopItemList.Clear();
            _ItemList.Clear();
            _FixedBottomItemList.Clear();
            _ItemListBox.Items.Clear();

            _SelectedPage = 0;
            _PageCount = 0;
        }
        #endregion

        #region Manage
        /// <summary>
        /// Polls the keys once per call and returns false, doing nothing, while the form is hidden.
        /// Each direction key acts only on the call where it goes from up to down, so holding it
        /// moves a single step.
        /// </summary>
        public bool Manage() {
            if (!_Showing) {        // フォームが表示されていない 処理終了
                return false;
            }

            // Reset on every call, so SelectedIndexChange reports keyboard moves only until the
            // next Manage call.
            _SelectedIndexChange = false;

            // 上に移動
            if (Game.isKeyPressed(_Setting.MoveUpKey))
            {
                // The flag remembers the key was down last call, so SelectedIndex changes only on
                // the first call of a press.
                if (!_MoveUpKeyPress)
                {
                    _MoveUpKeyPress = true;
                    SelectedIndex -= 1;
                }
            }
            else
            {
                _MoveUpKeyPress = false;
            }

            // 下に移動
            if (Game.isKeyPressed(_Setting.MoveDownKey))
            {
                if (!_MoveDownKeyPress)
                {
                    _MoveDownKeyPress = true;
                    SelectedIndex += 1;
                }
            }
            else
            {
                _MoveDownKeyPress = false;
            }

            // 右に移動
            if (Game.isKeyPressed(_Setting.MoveRightKey))
            {
                if (!_MoveRightKeyPress)
                {
                    _MoveRightKeyPress = true;
                    // The SelectedPage setter wraps past the last page to page 0 and rebuilds the
                    // rows.
                    SelectedPage += 1;
                }
            }
            else
            {
                _MoveRightKeyPress = false;
            }


            // 左に移動
            if (Game.isKeyPressed(_Setting.MoveLeftKey))
            {
                if (!_MoveLeftKeyPress)
                {
                    _MoveLeftKeyPress = true;
                    SelectedPage -= 1;
                }
            }
            else
            {
                _MoveLeftKeyPress = false;
            }

            // 左に移動
            if (Game.isKeyPressed(_Setting.MoveLeftKey))
            {
                if (!_MoveLeftKeyPress)
                {
                    _MoveLeftKeyPress = true;
                    SelectedPage -= 1;
                }
            }
            else
            {
                _MoveLeftKeyPress = false;
            }




            // 決定キー 0=押されていない 1=押された瞬間 2=押され続けている で取得
            if (Game.isKeyPressed(_Setting.DecisionKey)) {
                // The state goes to 1 only on the first call that sees the key down and to 2 on
                // later calls, so DecisionKeyPress is true for one Manage cycle per press.
                if (_DecisionKeyPress == 0)         // _DecisionKeyPress = 0 なら
				{
                    _DecisionKeyPress = 1;          // _DecisionKeyPress を 1
                }
				else
				{
                    _DecisionKeyPress = 2;
                }
            }

			else
			{
				_DecisionKeyPress = 0;
			}

            // 取り消しキー
            if (Game.isKeyPressed(_Setting.CancelKey))
            {
                if (!_CancelKeyPress)
                {
                    _CancelKeyPress = true;
                    // Close raises the Closed handler, which sets _Showing false, so Manage
                    // returns false from the next call on.
                    Close();
                }
            }
            else
            {
                _CancelKeyPress = false;
            }

            // 割り当てなしのキー
            if (Game.isKeyPressed(_Setting.Other1Key))
            {
                if (_Other1KeyPress == 0)
                {
                    _Other1KeyPress = 1;
                }
                else
                {
                    _Other1KeyPress = 2;
                }
            }
            else
            {
                _Other1KeyPress = 0;
            }
            // True means the form was showing when this call began.
            return true;
        }
        #endregion

        #region SetForm
        // 設定
        public void SetForm() {
            // Example: 40 items with _MaxItemCount 15 gives 40/16+1 = 3 pages and ceil(40/3) = 14
            // items per page. 15 items give 1 page of 15, and 16 items give 2 pages of 8.
            _PageCount = _ItemList.Count / (_MaxItemCount + 1) + 1;                     // 総ページ数を求める _MaxItemCount=15 は 16で割る

            // 毎ページの最大アイテム数は 総アイテム数 / 総ページ数 を Math.Ceiling で小数部分を切り上げ
            _AdjustedMaxItemCount = (int)Math.Ceiling((double)_ItemList.Count / _PageCount);

            // 調節しないなら毎ページ _MaxItemCount 個のアイテム
            if (!_AdjustMaxItemCount)
            {
                // Fixed page size: 40 items give (39)/15+1 = 3 pages of 15. 0 items give 1 page,
                // because -1/15 truncates to 0.
                _PageCount = (_ItemList.Count - 1) / _MaxItemCount + 1;
                _AdjustedMaxItemCount = _MaxItemCount;
            }

            // Builds the rows for the first page. The list box height set next uses that row
            // count, and since every page is padded to the same number of rows, that height fits
            // every page. ShowNumberOfPage must therefore be set before SetForm.
            SelectedPage = 0;                                                           //  ページを戻す

            // コントロールの大きさを設定
            _ItemListBox.Size = new System.Drawing.Size(_DefaultWidth, CONTROL_OFFSET + (int)Math.Ceiling(_ItemListBox.Items.Count * (_ItemListBox.Font.Height + 1)));

            // If row 0 has empty text, the setter moves on down to the first non-empty row.
            SelectedIndex = 0;                                                          // インデックス番号0を選択済みに


            // Example: with _DefaultWidth 150 the form is 154 wide.
            int formWidth = _DefaultWidth + CONTROL_OFFSET;

            // 前へ・次へボタンの大きさと位置
            _PrevButton.Size = new System.Drawing.Size(formWidth / 2 - CONTROL_OFFSET - BUTTON_OFFSET, (int)_ItemListBox.Font.Height);
            // With width 154, each button is 154/2-4-1 = 72 wide. The prev button sits at x=1 and
            // the next button at 72+4+1+0 = 77, both just below the list box.
            _PrevButton.Location = new Point(BUTTON_OFFSET, _ItemListBox.Size.Height + CONTROL_OFFSET - BUTTON_OFFSET);

            _NextButton.Size = new System.Drawing.Size(formWidth / 2 - CONTROL_OFFSET - BUTTON_OFFSET, (int)_ItemListBox.Font.Height);
            // formWidth % 2 moves the next button one pixel right when the width is odd.
            _NextButton.Location = new Point(_PrevButton.Size.Width + CONTROL_OFFSET + BUTTON_OFFSET + formWidth % 2, _ItemListBox.Size.Height + CONTROL_OFFSET - BUTTON_OFFSET);

            //大きさを決める
            base.Size = new System.Drawing.Size(formWidth, _ItemListBox.Size.Height + _NextButton.Size.Height + CONTROL_OFFSET * 2 + TitleSize);
            // フォームの位置を設定
            Location = new Point((int)(Game.Resolution.Width * _DefaultLocationX), (int)(Game.Resolution.Height * _DefaultLocationY));
        }
        #endregion

        #region FormShowing
        /// <summary>
        /// True between the Opened and Closed events.
        /// </summary>
        public bool Showing {
            get { return _Showing; }
        }
        #endregion

        #region FormItemListBox
        /// <summary>
        /// Exposes the control itself; rows added to it directly are replaced on the next page
        /// rebuild.
        /// </summary>
        public Listbox ItemListBox {
            get { return _ItemListBox; }
        }
        #endregion

        #region SelectedIndex
        /// <summary>
        /// Row index in the list box, counting fixed rows, padding rows and the page line.
        /// </summary>
        public int SelectedIndex {
            get { return _ItemListBox.SelectedIndex; }

            // Wraps out-of-range values and skips rows with empty text, moving in the direction of
            // travel.
            set {
                // SelectedIndexが前より小さいなら -1 それ以上の数値なら 1 の数値を offset へ代入
                int offset;

                // The direction comes from comparing the new value with the last accepted index.
                if (value < _BeforeSelectedIndex)
                {
                    offset = -1;
                }
                else
                {
                    offset = 1;
                }

                // ページ数を表示するかどうか 
                int adjustIndex;

                // Keeps the "Page n / N" line out of reach of the selection.
                if (_ShowNumberOfPage)
                {
                    adjustIndex = _ItemListBox.Items.Count - 2;
                }
                else
                {
                    adjustIndex = _ItemListBox.Items.Count - 1;
                }

                // 入力した値が小さかったら
                if (value < 0)
                {
                    // Going above the first row wraps to the last selectable row, and going past
                    // the last wraps to 0.
                    _ItemListBox.SelectedIndex = adjustIndex;
                }
                else
                {
                    //入力した値が全体量を超えていたら
                    if (value > adjustIndex)
                    {
                        _ItemListBox.SelectedIndex = 0;
                    }
                    else
                    {
                        _ItemListBox.SelectedIndex = value;
                    }
                }

                // そこのインデックス番号の値が ""のときだけ SelectedIndexを求めた offset分ずらす
                if (_ItemListBox.SelectedItem.DisplayText == "")
                {
                    // Records the current row first so that the recursive call works out the same
                    // direction. Example: top 1 row, page 3 of 40 items with rows 1 to 12 filled,
                    // rows 13 and 14 padding and row 15 the page line. Going down from 12 visits
                    // 13, then 14, then 15, which is past adjustIndex 14, so it ends on 0. Going
                    // up from 0 goes to 14, then 13, then 12. The walk stops only on a row whose
                    // text is not empty.
                    _BeforeSelectedIndex = _ItemListBox.SelectedIndex;
                    SelectedIndex += offset;
                }

                // Set on every assignment, even when the row does not change.
                _SelectedIndexChange = true;                    // 選択中のアイテム true

                // Stored for the next call's direction test.
                _BeforeSelectedIndex = _ItemListBox.SelectedIndex;

            }
        }
        #endregion

        #region SelectedPage
        /// <summary>
        /// Zero-based page index into the paged ItemList.
        /// </summary>
        public int SelectedPage {
            get {
                return _SelectedPage;
            }

            set {
                // 値がマイナスだったら最後のページ 総ページ数を超えたら最初のページ
                if (value < 0)
                {
                    // Wraps: -1 goes to the last page, and one past the last page goes to 0.
                    _SelectedPage = _PageCount - 1;
                }
                else if (value > _PageCount - 1)
                {
                    _SelectedPage = 0;
                }
                else
                {
                    _SelectedPage = value;
                }

                // Rows are rebuilt from scratch in this order: fixed top rows, the page's slice,
                // fixed bottom rows, then the optional page line.
                _ItemListBox.Items.Clear();

                // FixedTopItemListから作成する
                for (int i = 0; i < _FixedTopItemList.Count; i++)
                {
                    // The row index is read after the clear and refill so that the same row can be
                    // selected again through the setter below.
                    _ItemListBox.Items.Add(_FixedTopItemList[i]);
                }

                // 選択中のインデックスを保存
                int beforeSelectedIndex = _ItemListBox.SelectedIndex;

                // 選択中のページに表示する分のアイテムを追加
                for (int i = _SelectedPage * _AdjustedMaxItemCount; i < (1 + _SelectedPage) * _AdjustedMaxItemCount; i++)
                {
                    // _ItemListの項目数を超えてたら空を追加
                    if (i >= _ItemList.Count)
                    {
                        // Pads the last page with empty rows so that every page has
                        // _AdjustedMaxItemCount middle rows; selection skips these rows.
                        _ItemListBox.Items.Add("");
                    }
                    else
                    {
                        //そうでなければ そのアイテムを追加
                        _ItemListBox.Items.Add(_ItemList[i]);
                    }
                }

                // Fixed bottom rows follow the padded slice, so their row indices are the same on
                // every page.
                for (int i = 0; i < _FixedBottomItemList.Count; i++)
                {
                    _ItemListBox.Items.Add(_FixedBottomItemList[i]);
                }

                // _ShowNumberOfPage=true ならページ数の行を追加する
                if (_ShowNumberOfPage)
                {
                    // Shown one-based: page index 0 of 3 pages reads "Page 1 / 3".
                    _ItemListBox.Items.Add("Page " + (_SelectedPage + 1) + " / " + _PageCount);    // Page 1 / 6 というように表示
                }
                // Runs the SelectedIndex setter again, which wraps it and skips empty rows on the
                // new page.
                SelectedIndex = beforeSelectedIndex;

            }
        }
        #endregion

        #region SelectedIndexOfItemList
        /// <summary>
        /// Maps the selected row to its index in ItemList, or -1 when it is on a fixed row or the
        /// page line. Example: 1 top row, page index 1, 14 per page, row 3 maps to 3-1+14 = 16.
        /// </summary>
        public int SelectedIndexOfItemList {
            get {
                if (SelectedIndex < _FixedTopItemList.Count ||
                    SelectedIndex >= _FixedTopItemList.Count + _AdjustedMaxItemCount)
                {

                    // 選択されていない
                    return -1;
                }
                return SelectedIndex - _FixedTopItemList.Count + _SelectedPage * _AdjustedMaxItemCount;
            }
        }
        #endregion

        #region SelectedItemOfItemList

        // 選択されているアイテムの取得&設定
        public string SelectedItemOfItemList {

            // Returns null for rows outside the paged block, and otherwise the ItemList entry
            // found by the same mapping as SelectedIndexOfItemList.
            get {
                if (SelectedIndex < _FixedTopItemList.Count ||
                    SelectedIndex >= _FixedTopItemList.Count + _AdjustedMaxItemCount) {
                    return null;
                }
                return ItemList[SelectedIndex - _FixedTopItemList.Count + _SelectedPage * _AdjustedMaxItemCount];
            }

            // Writes both the ItemList entry and the visible row text, so the change survives a
            // page rebuild.
            set
            { 
                // 選択中のインデックスが選ばれていないとき or インデックスの値を超えていたとき
                if (SelectedIndex < _FixedTopItemList.Count ||
                    (SelectedIndex >= _FixedTopItemList.Count + _AdjustedMaxItemCount))
                {

                    // Outside the paged block nothing is written and an on-screen message is shown
                    // instead.
                    Game.DisplayText("Is not selected", 4000);
                }
                else
                {
                    ItemList[SelectedIndex - _FixedTopItemList.Count + _SelectedPage * _AdjustedMaxItemCount] = value;
                    // 選択中の行の表示も変更
                    _ItemListBox.SelectedItem.DisplayText = value;

                }
            }
        }
        #endregion

        #region SelectedIndexChange
        /// <summary>
        /// A mouse selection is reported once and then cleared. A keyboard change stays true until
        /// the next Manage call resets it.
        /// </summary>
        public bool SelectedIndexChange {
            get {

                // マウスで選択されたなら
                if (_MouseSelect)
                {
                    _MouseSelect = false;
                    return true;
                }

                // キーボードで選択されたなら
                return _SelectedIndexChange;
            }
        }
        #endregion

        #region ShowNumberOfPage
        /// <summary>
        /// Only takes effect on the next page rebuild; set it before SetForm so the layout counts
        /// the extra row.
        /// </summary>
        public bool ShowNumberOfPage {
            set {
                _ShowNumberOfPage = value;
            }
        }
        #endregion

        #region FixedTopItemList
        /// <summary>
        /// The live list is returned; edits show up only after SetForm or a page change.
        /// </summary>
        public List<string> FixedTopItemList {
            get { return _FixedTopItemList; }
        }
        #endregion

        #region ItemList
        public List<string> ItemList {
            get { return _ItemList; }
        }
        #endregion

        #region FixedBottomItemList
        public List<string> FixedBottomItemList {
            get { return _FixedBottomItemList; }
        }
        #endregion

        #region AdjustMaxItemCount {
        /// <summary>
        /// When false, SetForm uses exactly MaxItemCount items per page instead of spreading the
        /// items evenly over the pages.
        /// </summary>
        public bool AdjustMaxItemCount
        {
            get { return _AdjustMaxItemCount; }
            set { _AdjustMaxItemCount = value; }
        }
        #endregion

        #region AdjustedMaxItemCount {
        /// <summary>
        /// Computed by SetForm; 0 before the first SetForm call.
        /// </summary>
        public int AdjustedMaxItemCount
        {
            get { return _AdjustedMaxItemCount; }
        }
        #endregion

        #region DecisionKeyPress
        /// <summary>
        /// True once per click, or for the whole Manage cycle in which the decision key went down.
        /// </summary>
        public bool DecisionKeyPress {
            get {
                if (_MouseDecision) {
                    _MouseDecision = false;
                    return true;
                }
                if (_DecisionKeyPress == 1) {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region _Other1KeyPress
        /// <summary>
        /// True only for the Manage cycle in which Other1Key went down.
        /// </summary>
        public bool Other1KeyPress {
            get {
                if (_Other1KeyPress == 1) {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region _FormClose
        /// <summary>
        /// Set by the Closed handler and cleared again when the form next opens.
        /// </summary>
        public bool FormClose {
            get { return _FormClose; }
        }
        #endregion

        #region DefaultWidth
        /// <summary>
        /// List width in pixels; the form adds CONTROL_OFFSET, and the value is read by SetForm.
        /// </summary>
        public int DefaultWidth {
            get { return _DefaultWidth; }
            set { _DefaultWidth = value; }
        }
        #endregion

        #region DefaultLocationX
        /// <summary>
        /// Fraction of the screen width used by SetForm for the form's left edge; 0.075 on a
        /// 1280-wide screen gives x=96.
        /// </summary>
        public float DefaultLocationX
        {
            get { return _DefaultLocationX; }
            set { _DefaultLocationX = value; }
        }
        #endregion

        #region DefaultLocationY    フォームの位置設定に使われる
        public float DefaultLocationY
        {
            get { return _DefaultLocationY; }
            set { _DefaultLocationY = value; }
        }
        #endregion

        #region MaxItemCount
        // 毎ページの最大アイテム数
        public int MaxItemCount
        {
            // Page size limit read only by SetForm; see there for how it yields the page count.
            get { return _MaxItemCount; }
            set { _MaxItemCount = value; }
        }
        #endregion      
    }
}
