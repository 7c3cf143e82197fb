/*
 * Tracks whether the device can reach a network and shows a localized popup when it cannot. The
 * connected flag is set once in Awake and is never set back to true afterward, so after one failed
 * check every later call fails for the rest of the session. _CheckConnection_withPopup runs one
 * popup coroutine at a time. While the popup waits for the player, a world-space canvas is
 * switched to screen overlay, and it is switched back afterward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Manager_9_CheckInternet : _Singleton<_Manager_9_CheckInternet>{
	private bool isConnected;
	IEnumerator Coroutine;

	public GameObject Prefab_Popup_NotReachable_Internet;

	protected override void Awake(){
		base.Awake();

		if( Application.internetReachability == NetworkReachability.NotReachable){
			isConnected = false;
		} else {
			isConnected = true;
		}
	}

	public bool _CheckConnection() {
		if(!isConnected) return false;		//!처음부터 네트워크에 연결되지 않았을 때

		if( Application.internetReachability == NetworkReachability.NotReachable){
			isConnected = false;
			return false;
		}
		return true;
	}

	//.	팝업 뜸, 조회에 성공했다 면 true
	private bool isGameOver;
	public bool _CheckConnection_withPopup() {
		// The canvas is looked up by the name "Canvas" once and then cached.
		if(canvas == null) canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		bool result = _CheckConnection();
		isGameOver = false;
		if(result == false && canvas.renderMode == RenderMode.WorldSpace) {
			isGameOver = true;
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		}

		// Coroutine stays non-null while a popup is open, so repeated failures do not stack
		// popups. The canvas switch above can still happen on each call.
		if(result == false && Coroutine == null){
			Coroutine = Coroutine_Popup();
			StartCoroutine(Coroutine);
		}

		return result;
	}

	private Canvas canvas;
	public GameObject Background;
	private _Popup popup;
	IEnumerator Coroutine_Popup() {
		// On first use the popup is built from the prefab under Canvas with its transform reset.
		// Later calls reuse it and move it to the front. For a language outside these five, the
		// text is left as it was.
		if(Background == null) {
			Background = GameObject.Instantiate(Prefab_Popup_NotReachable_Internet);
			Background.transform.SetParent(GameObject.Find("Canvas").transform);
			Background.transform.localPosition = Vector3.zero;
			Background.transform.localScale = Vector3.one;
			Background.transform.localRotation = Quaternion.identity;
		} else {
			Background.transform.SetAsLastSibling();
			Background.SetActive(true);
		}

		if(popup == null) popup = Background.transform.Find("Popup").GetComponent<_Popup>();
		Text textComponent = popup.transform.Find("Text").GetComponent<Text>();
		switch (_Data._Instance.UserLanguage) {
		case SystemLanguage.Korean:
				textComponent.text = "네트워크 확인에 실패했습니다.\n원활한 이용을 위해 네트워크 연결 후 게임을 재 실행해주세요.";
				break;
		case SystemLanguage.English:
				textComponent.text = "Unable to verify network.\nFor best results, please connect to a network and restart the game.";
				break;
		case SystemLanguage.ChineseSimplified:
				textComponent.text = "网路连线状态确认失败。\n为了能使游戏更顺畅地进行，请连结网路后再进行游戏。";
				break;
		case SystemLanguage.ChineseTraditional:
				textComponent.text = "網路連線狀態確認失敗。\n為了能使遊戲更順暢地進行，請連結網路後再進行遊戲。";
				break;
		case SystemLanguage.Japanese:
				textComponent.text = "ネットワークの確認に失敗しました。\n円滑なご利用のためネットワークに接続後ゲームを再起動してください。";
				break;
		}

		Result = _Enum_Popup_Result._0;
        // The loop polls once per frame until the popup returns a result other than _0. The popup
        // is then hidden, the render mode is restored if this method changed it, and Coroutine is
        // cleared so a later failure can show the popup again.
        while(Result == _Enum_Popup_Result._0) {
			Result = popup._0_GetResult();
			yield return null;
        }

		Background.SetActive(false);
		if(isGameOver) {
			isGameOver = false;
			canvas.renderMode = RenderMode.WorldSpace;
		}

		Coroutine = null;
	}

	public _Enum_Popup_Result Result;
}
