/*
 * Five handler types share the standard sender and EventArgs signature, so one method can serve
 * several wizard buttons.
 */
using System;

namespace eMetaEdit.Wiz
{
	public delegate void BackEventHandler(Object sender, EventArgs e);  // ボタン[<戻る]が押された為、前ページへ移動する直前に実行する処理に関連付けるデリゲート
	public delegate void NextEventHandler(Object sender, EventArgs e);  // ボタン[次へ>]が押された為、次ページへ移動する直前に実行する処理に関連付けるデリゲート
	public delegate void CancelEventHandler(Object sender, EventArgs e);  // ボタン[キャンセル]が押された為、ウィザードを中断する直前に実行する処理に関連付けるデリゲート
	public delegate void PreviewEventHandler(Object sender, EventArgs e);  // ボタン[プレビュー]が押された為、設定中のページを開く直前に実行する処理に関連付けるデリゲート
	public delegate void FinishEventHandler(Object sender, EventArgs e);  // ボタン[完了]が押された為、ウィザードを終了する直前に実行する処理に関連付けるデリゲート
}
