/*
 * Holds two inspector-assigned arrays of StageEdit_Obj prefabs, an edit set and a normal set, and
 * returns each one unchanged.
 */
using UnityEngine;

public class StageEdit_ObjList : MonoBehaviour {
	[SerializeField,Header("生成オブジェ(エディット)")] private StageEdit_Obj[] mEditStageObjPref = null;
	[Header("生成オブジェ"),SerializeField] private StageEdit_Obj[] mStageObjPref = null;
	public StageEdit_Obj[] GetEditStageObjList() {
		return mEditStageObjPref;
	}
	public StageEdit_Obj[] GetStageObjList() {
		return mStageObjPref;
	}
}
