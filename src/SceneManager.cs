using UnityEngine;
using System.Collections;

/// <summary>
/// Changes scenes and knows the current and the previous one; kept across scene loads. Scene
/// names are the SCENE_TYPE names.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public enum SCENE_TYPE
	{
		EDIT_MODE,
		EDIT_SELECT,
		STAGE_EDIT,
		CHALLENGE
	}
	// Null until the first change: the current scene is then the loaded one and there is no
	// previous scene.
	private string mNowScene;
	private string mPrevScene;
	private bool mFadeFlg;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Ignored while a change is running; with a fade the load waits LoadingManager.FADE_TIME.
	/// </summary>
	public void NextScene(SCENE_TYPE _type, LoadingManager.FADE_TYPE _fade = LoadingManager.FADE_TYPE.NONE)
	{
		if(mFadeFlg)return;
		StartCoroutine(_NextScene(_type, _fade));
	}
	private IEnumerator _NextScene(SCENE_TYPE _type, LoadingManager.FADE_TYPE _fade)
	{
		mFadeFlg = true;
		if(_fade != LoadingManager.FADE_TYPE.NONE)
		{
			yield return new WaitForSeconds(LoadingManager.FADE_TIME);
		}
		mPrevScene = GetNowScene();
		mNowScene = _type.ToString();
		Application.LoadLevel(mNowScene);
		yield return null;
		mFadeFlg = false;
	}
	private string GetNowScene()
	{
		return mNowScene ?? Application.loadedLevelName;
	}
	public bool CheckNowScene(SCENE_TYPE _type)
	{
		return GetNowScene() == _type.ToString();
	}
	public bool CheckPrevScene(SCENE_TYPE _type)
	{
		return mPrevScene == _type.ToString();
	}
	public bool GetFadeFlg()
	{
		return mFadeFlg;
	}
}
