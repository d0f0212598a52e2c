/*
 * Static helpers that build and remove the table's overlay visuals. Each Show method loads a
 * prefab through Util.loadPrefab, instantiates it, parents it under the given object and sets its
 * local position and scale; some also call MakePixelPerfect on its UISprite. The matching Destroy
 * methods find the instance again by its "(Clone)" name or by tag, so they depend on the prefab's
 * name or tag and remove one match per call. The IEnumerator methods only run when a MonoBehaviour
 * starts them as coroutines; each waits a fixed number of seconds and then destroys what it
 * showed, and ShowUnderScore goes on to show a round result notice. Score digits are built from
 * one sprite per character, spaced 35 units apart, and the tween helpers start NGUI tweens that
 * can message a receiver when they finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayingHelper {
	/// <summary>
	/// 准备图片
	/// </summary>
	/// <param name="parent"></param>
	public static GameObject ShowOK(GameObject parent, Vector3 vect) {
		GameObject okPrefab = Util.loadPrefab("Prefabs/playing/ok");
		// The cast is needed because this Instantiate overload returns a plain Object.
		GameObject okObj = (GameObject)MonoBehaviour.Instantiate(okPrefab);
		// Assigning transform.parent keeps the world position, so the local position is set only
		// after reparenting, which makes vect a position in the parent's space.
		okObj.transform.parent = parent.transform;
		okObj.GetComponent<UISprite>().MakePixelPerfect();
		okObj.transform.localPosition = vect;
        // The instance is returned so the caller can remove it; unlike the other badge helpers it
        // leaves the local scale as Unity set it when reparenting.
        return okObj;
	}
	
	/// <summary>
	/// 庄备图片
	/// </summary>
	/// <param name="parent"></param>
	public static void ShowTipZhuang(GameObject parent, Vector3 vect) {
		GameObject prefab = Util.loadPrefab("Prefabs/playing/makers");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		gameObj.transform.parent = parent.transform;
		// This overwrites the local scale Unity adjusted on reparenting, so the parent's local
		// scale is applied again on top of the scale the child inherits from the parent.
		gameObj.transform.localScale = parent.transform.localScale;
		gameObj.GetComponent<UISprite>().MakePixelPerfect();
		gameObj.transform.localPosition = vect;
	}
	
	public static void DestroyTipZhuang() {
		// Unity names instances after the prefab with "(Clone)" appended; GameObject.Find sees
		// only active objects and returns one, so if ShowTipZhuang ran twice, one badge is left
		// behind.
		GameObject obj = GameObject.Find("makers(Clone)");
		if (obj != null) {
			// Destroy takes effect at the end of the frame, so the object can still be found until
			// then.
			GameObject.Destroy(obj);
		}
	}
	
	
	/// <summary>
	/// 庄图片
	/// </summary>
	/// <param name="parent"></param>
	public static void ShowZhuang(GameObject parent, Vector3 vect) {
		GameObject prefab = Util.loadPrefab("Prefabs/playing/zhuang");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localScale = parent.transform.localScale;
		gameObj.GetComponent<UISprite>().MakePixelPerfect();
		gameObj.transform.localPosition = vect;
	}
	
	public static void DestroyZhuang() {
		// Same lookup by clone name as DestroyTipZhuang, for the instance made by ShowZhuang.
		GameObject obj = GameObject.Find("zhuang(Clone)");
		if (obj != null) {
			GameObject.Destroy(obj);
		}
	}
	
	
	/// <summary>
	/// ROBOT图片
	/// </summary>
	/// <param name="parent"></param>
	public static GameObject ShowRobot(GameObject parent) {
		GameObject prefab = Util.loadPrefab("Prefabs/playing/bot");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localScale = parent.transform.localScale;
		gameObj.GetComponent<UISprite>().MakePixelPerfect();
		// The robot badge always sits at the parent's origin.
		gameObj.transform.localPosition = new Vector3(0, 0, 0);
        return gameObj;
	}
	
	public static GameObject ShowMyRobot(GameObject parent, float y) {
		GameObject prefab = Util.loadPrefab("Prefabs/playing/trust_robot");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		// The fresh instance has no parent yet, so its world position is the prefab's stored
		// position; x and z are kept from it and reused as the local position after reparenting,
		// and only y is replaced.
		Vector3 vect = gameObj.transform.position;
		vect.y = y;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localScale = parent.transform.localScale;
		gameObj.transform.localPosition = vect;
        return gameObj;
	}
	
	public static void DestroyRobot() {
		// The lookup is by tag, not by name, so it relies on the tag set on the prefab;
		// FindGameObjectWithTag returns one active object or null.
		GameObject obj = GameObject.FindGameObjectWithTag("trust_robot");
		if (obj != null) {
			GameObject.Destroy(obj);
		}
	}
	
	
	/// <summary>
	/// fasong时间
	/// </summary>
	/// <param name="parent"></param>
	public static GameObject ShowTiming(GameObject parent, Vector3 vect) {
		GameObject prefab = Util.loadPrefab("Prefabs/playing/timingObject");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localScale = parent.transform.localScale;
		// Unlike the badge helpers, the timer is not made pixel-perfect.
		gameObj.transform.localPosition = vect;
        return gameObj;
	}
	
	
	
	
	/// <summary>
	/// 显示规则提示
	/// </summary>
	public static IEnumerator ShowNotice(GameObject parent, float y) {
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_unRuled"));
		// Read before reparenting, this is the prefab's own offset; x and z are kept and only y
		// comes from the caller.
		Vector3 vect = gameObj.transform.localPosition;
		vect.y = y;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localPosition = vect;
		gameObj.transform.localScale = new Vector3(1, 1, 1);
		// The notice stays for one second; the coroutine only advances if a MonoBehaviour started
		// it.
		yield return new WaitForSeconds(1.0f);
		MonoBehaviour.Destroy(gameObj);
	}
	
	/// <summary>
	/// 显示局赢
	/// 
	/// </summary>
	public static GameObject ShowNoticeWin(GameObject parent, int nextLevel) {
		GameObject noticeObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_makers_win"));
		// The prefab's offset is saved before reparenting and restored afterwards, so it is kept
		// in the parent's space rather than replaced by the value Unity computes to hold the world
		// position.
		Vector3 vect = noticeObj.transform.localPosition;
		noticeObj.transform.parent = parent.transform;
		noticeObj.transform.localScale = new Vector3(1, 1, 1);
		noticeObj.transform.localPosition = vect;
		// The prefab must have a child named "next"; its sprite is set to the card name
		// CardManager.GetPokerName gives for nextLevel.
		UISprite next = noticeObj.transform.FindChild("next").GetComponent<UISprite>();
		next.spriteName = CardManager.GetPokerName(nextLevel);
        return noticeObj;
	}
	
	
	public static void DestroyNoticeWin(){
		// Finds the win notice by its "maker_win" tag, so it removes a notice made by
		// ShowNoticeWin only if that prefab carries this tag.
		GameObject obj = GameObject.FindGameObjectWithTag("maker_win");
		if(obj != null){
			MonoBehaviour.Destroy(obj);
		}
	}
	
	/// <summary>
	/// 显示局输
	/// 
	/// </summary>
	public static GameObject ShowNoticeLost(GameObject parent, int nextLevel) {
		GameObject noticeObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_makers_lost"));
		Vector3 vect = noticeObj.transform.localPosition;
		noticeObj.transform.parent = parent.transform;
		noticeObj.transform.localScale = new Vector3(1, 1, 1);
		noticeObj.transform.localPosition = vect;
		// Same "next" child lookup and sprite naming as ShowNoticeWin.
		UISprite next = noticeObj.transform.FindChild("next").GetComponent<UISprite>();
		next.spriteName = CardManager.GetPokerName(nextLevel);
        return noticeObj;
	}
	
	
	public static void DestroyNoticeLost(){
		// Same removal as DestroyNoticeWin, using the "maker_lost" tag.
		GameObject obj = GameObject.FindGameObjectWithTag("maker_lost");
		if(obj != null){
			MonoBehaviour.Destroy(obj);
		}
	}
	
	
	/// <summary>
	/// 显示底牌
	/// </summary>
	/// <returns>The dump.</returns>
	public static IEnumerator ShowNoticeDump(GameObject parent, float y) {
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_dump_cards"));
		Vector3 vect = gameObj.transform.localPosition;
		vect.y = y;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localPosition = vect;
		gameObj.transform.localScale = new Vector3(1, 1, 1);
		// The dump notice stays for two seconds before it is destroyed.
		yield return new WaitForSeconds(2.0f);
		MonoBehaviour.Destroy(gameObj);
	}
	
	/// <summary>
	/// 显示扣底
	/// </summary>
	/// <param name="parent"></param>
	/// <returns></returns>
	public static IEnumerator ShowUnderScore(GameObject parent, int score, int multiple, int nextLevel, bool Iswin) {
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/koudi_result"));
        // With a score of zero no digits are drawn; the centred sprite shows "koudi_failed" when
        // multiple is 0 and "koudi_none" otherwise.
        if (score == 0)
        {
            GameObject sp = gameObj.transform.FindChild("sprite").gameObject;
            string spName = multiple == 0 ? "koudi_failed" : "koudi_none";
            sp.GetComponent<UISprite>().spriteName = spName;
            sp.transform.localPosition = new Vector3(0, 0, 0); 
        }
        else{
            GameObject scoreObj = gameObj.transform.FindChild("score").gameObject;
            // The digits show the score per multiple, using integer division; for example, score
            // 40 and multiple 2 give "20", drawn as "2" at x=0 and "0" at x=35.
            string scoreString = (score / multiple).ToString();
            for (int i = 0; i < scoreString.Length; i++)
            {
                AddChild(scoreObj, scoreString.Substring(i, 1), i*35);
            }
            // The multiplier is drawn only when multiple is above 1: continuing the example, "x"
            // goes at 2*35=70 and "2" at 105, and a multiple of two or more digits is drawn as a
            // single sprite named after the whole number.
            if (multiple > 1){
                AddChild(scoreObj, "x", scoreString.Length * 35); 
                AddChild(scoreObj, multiple.ToString(), (scoreString.Length+1) * 35); 
            }
        }
		Vector3 vect = gameObj.transform.localPosition;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localPosition = vect;
		gameObj.transform.localScale = new Vector3(1, 1, 1);
		// The result stays four seconds before the round notice can follow.
		yield return new WaitForSeconds(4.0f);
		MonoBehaviour.Destroy(gameObj);
		
		// Outside a match game the round notice follows for two more seconds: Iswin true selects
		// ShowNoticeLost and false selects ShowNoticeWin.
		if(!BaseConfig.Instance().IsMatchGaming){
			//判断输赢
			GameObject obj;
			if(Iswin){
				obj = ShowNoticeLost(parent, nextLevel);
			}else{
				obj = ShowNoticeWin(parent, nextLevel);
			}
			yield return new WaitForSeconds(2.0f);
			MonoBehaviour.Destroy(obj);
		}
	}
    //添加分数字
	private static void AddChild(GameObject scoreObj, string spritename, float x) {
		// NGUITools.AddChild creates the sprite under scoreObj; digits always come from the plus
		// atlas here, whatever the score's sign.
		UISprite child = NGUITools.AddChild<UISprite>(scoreObj);
        child.atlas = Score.LoadPlusAtlas();
        child.spriteName = spritename;
		child.transform.parent = scoreObj.transform;
		child.MakePixelPerfect();
		// Only x varies per character; y and z are copied from scoreObj's own local position and
		// applied in its child space.
		child.gameObject.transform.localPosition = new Vector3(x, scoreObj.transform.localPosition.y, scoreObj.transform.localPosition.z);
	}
	
	
	/// <summary>
	/// 显示埋底
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public static void ShowBurying(GameObject parent, float y) {
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_bury"));
		Vector3 vect = gameObj.transform.localPosition;
		vect.y = y;
		gameObj.transform.parent = parent.transform;
		// No scale is set here, so the notice keeps whatever local scale Unity gives it on
		// reparenting.
		gameObj.GetComponent<UISprite>().MakePixelPerfect();
		gameObj.transform.localPosition = vect;
	}
	public static void DestroyBurying() {
		GameObject obj = GameObject.FindGameObjectWithTag("notice_bury");
		if (obj != null) {
			// DestroyImmediate removes the notice at once, so a lookup later in the same frame no
			// longer finds it, unlike the deferred Destroy used elsewhere.
			MonoBehaviour.DestroyImmediate(obj);
		}
	}
	
	
	/// <summary>
	/// 显示抢底
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="vect"></param>
	public static void ShowGrabing(GameObject parent, Vector3 vect) {
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/notice_grab"));
		gameObj.transform.parent = parent.transform;
		gameObj.GetComponent<UISprite>().MakePixelPerfect();
		gameObj.transform.localPosition = vect;
	}
	public static void DestroyGrabing() {
		// Finds the grab notice by clone name and, like DestroyBurying, removes it immediately.
		GameObject obj = GameObject.Find("notice_grab(Clone)");
		if (obj != null) {
			MonoBehaviour.DestroyImmediate(obj);
		}
	}
	
	
	
	/// <summary>
	/// 显示吊主
	/// </summary>
	/// <param name="parent"></param>
	public static IEnumerator ShowDiaozhu(GameObject parent) {
        // An existing object tagged "diaozhu" is reused instead of creating a second one, so two
        // calls in quick succession both destroy the same object.
        GameObject gameObj = GameObject.FindGameObjectWithTag("diaozhu");
        if (gameObj == null)
        {
            gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/diaozhu"));
            Vector3 vect = gameObj.transform.localPosition;
            gameObj.transform.parent = parent.transform;
            gameObj.transform.localPosition = vect;
            gameObj.transform.localScale = new Vector3(1, 1, 1);
        }
		// Whether created here or found, the object is destroyed after one second.
		yield return new WaitForSeconds(1.0f);
        MonoBehaviour.Destroy(gameObj);
	}
	
	
	
	/// <summary>
	///显示散牌
	/// </summary>
	/// <param name="parent"></param>
	public static IEnumerator ShowAnimSanpai(GameObject parent) {
		// Same reuse-then-destroy pattern as ShowDiaozhu, looked up by the "sanpai" tag.
		GameObject gameObj = GameObject.FindGameObjectWithTag("sanpai");
        if (gameObj == null)
        {
            gameObj = (GameObject)MonoBehaviour.Instantiate(Util.loadPrefab("Prefabs/playing/anim_sapai"));
            Vector3 vect = gameObj.transform.localPosition;
            gameObj.transform.parent = parent.transform;
            gameObj.transform.localPosition = vect;
            gameObj.transform.localScale = new Vector3(1, 1, 1);
        }
		yield return new WaitForSeconds(1.0f);
        MonoBehaviour.Destroy(gameObj);
	}
	
	
	
	/// <summary>
	/// 显示跑得快动画
	/// </summary>
	/// <param name="parent"></param>
	public static IEnumerator ShowAnimRun(GameObject parent) {
        // When Settings reports animations disabled, the coroutine ends at once and nothing is
        // created.
        if (!Settings.IsAnimEnable())
        {
            yield break;
        }
		GameObject prefab = Util.loadPrefab("Prefabs/playing/anim_run");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		Vector3 vect = gameObj.transform.localPosition;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localPosition = vect;
		gameObj.transform.localScale = new Vector3(1, 1, 1);
		// The run animation is destroyed after 0.6 seconds.
		yield return new WaitForSeconds(0.6f);
		MonoBehaviour.Destroy(gameObj);
		prefab = null;
	}
	
	
	
	/// <summary>
	/// 显示升级动画
	/// </summary>
	/// <param name="parent"></param>
	public static void ShowAnimTractor(GameObject parent) {
        // When animations are disabled nothing is shown; otherwise the tractor animation is
        // created at half scale and is not destroyed by this method.
        if (!Settings.IsAnimEnable())
        {
            return;
        }
		GameObject prefab = Util.loadPrefab("Prefabs/playing/anim_tractor");
		GameObject gameObj = (GameObject)MonoBehaviour.Instantiate(prefab);
		Vector3 vect = gameObj.transform.localPosition;
		gameObj.transform.parent = parent.transform;
		gameObj.transform.localPosition = vect;
        gameObj.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
	}
	
	
	/// <summary>
	/// 做显示的动画
	/// </summary>
	/// <param name="obj"></param>
	private static void AddScale(GameObject obj) {
		// Scales obj up from 0.1 to its current scale over half a second, then sends "finishSelf"
		// to obj itself as the tween's event receiver.
		TweenScale scale = TweenScale.Begin(obj, 0.5f);
		scale.eventReceiver = obj;
		scale.from = new Vector3(0.1f, 0.1f, 0.5f);
		scale.to =  obj.transform.localScale;
		scale.callWhenFinished = "finishSelf";
	}
	/// <summary>
	/// 杨家一定时间消失的动画
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="obj"></param>
	/// <param name="descVect"></param>
	public static void AddTweenPosition(GameObject parent, GameObject obj, Vector3 descVect, bool callFinished = true) {
		// Moves obj from where it is now to descVect over 0.3 seconds; the finish callback goes to
		// parent, not obj, so parent must handle "DestroyMainList" when callFinished is true.
		TweenPosition tweenPos = TweenPosition.Begin(obj, 0.3f);
		tweenPos.eventReceiver = parent;
		tweenPos.from = obj.transform.localPosition;
		tweenPos.to = descVect;
		if(callFinished){
			tweenPos.callWhenFinished = "DestroyMainList";
		}
	}
	
	/// <summary>
	/// 上postion
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public static Vector3 GetTopPosition(Transform trans, int height) {
		// Keeps x and z and lowers y by height; for example, y=100 and height=30 give y=70.
		Vector3 descVect = trans.localPosition;
		descVect.y = descVect.y - height;
		return descVect;
	}
	/// <summary>
	/// 右postion
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public static Vector3 GetRightPosition(Transform trans, int height) {
		// Computes the same result as GetTopPosition: y is lowered by height and x is left
		// unchanged.
		Vector3 descVect = trans.localPosition;
		descVect.y = descVect.y - height;
		return descVect;
	}
	/// <summary>
	/// 左postion
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public static Vector3 GetLeftPosition(Transform trans, int height) {
		// Also lowers only y by height, as the other position helpers do.
		Vector3 descVect = trans.localPosition;
		descVect.y = descVect.y - height;
		return descVect;
	}
	/// <summary>
	/// 下postion
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public static Vector3 GetBottomPosition(Transform trans, int height) {
		// Lowers y by height like the other three helpers; none of them moves along x.
		Vector3 descVect = trans.localPosition;
		descVect.y = descVect.y - height;
		return descVect;
	}
}
