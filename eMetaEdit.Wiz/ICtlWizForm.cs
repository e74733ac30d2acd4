/*
 * The hosting wizard form can ask any user control that implements this internal interface whether
 * it is ready to move on.
 */
namespace eMetaEdit.Wiz
{
	//========================================
	// CtlWizFormが対象とする共通用Userコントロールからアクセスされる
	// メソッド及びプロパティを宣言する
	//========================================
	internal interface ICtlWizForm
	{
		bool IsInputDataOK();  // Userコントロール上の入力データの有効性を判定し、結果を返す
	}
}
