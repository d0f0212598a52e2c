/*
 * Shows the per-seat score changes for a hand. ShowScore builds one group per seat, placing
 * score[0] at the bottom, score[2] at the top, score[3] on the left and score[1] on the right,
 * then floats each group up by 50 units with a tween and asks the parent to fade the first one.
 * Each group is a new GameObject with its own UIPanel, holding a sign sprite and one sprite per
 * digit from the plus or minus atlas. The groups stay in scoreList until DestroyScores removes
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Score  {
	private GameObject parent;
	private int[] score = new int[4];
	private List<GameObject> scoreList = new List<GameObject>();
	
	/// <summary>
	/// The array reference is stored as it is; ShowScore reads indices 0 to 3, so num needs at
	/// least four entries.
	/// </summary>
	public Score(GameObject obj, int[] num){
		this.parent = obj;
		score = num;
	}
	
	/// <summary>
	/// 显示分数
	/// </summary>
	public void ShowScore(){
		int height = Screen.height;
		Vector3 vect;
		vect = new Vector3(0, -240, 0);
		// A zero score counts as non-negative, so it is drawn with "+".
		AddScore(vect, score[0]>=0? "+":"-", score[0]);
		vect = new Vector3(0, 200, 0);
		AddScore(vect, score[2]>=0? "+":"-", score[2]);
		vect = new Vector3(-300, 0, 0);
		AddScore(vect, score[3]>=0? "+":"-", score[3]);
		vect = new Vector3(150, 0, 0);
		AddScore(vect, score[1]>=0? "+":"-", score[1]);
		
		// The groups are activated before their upward tweens start.
		foreach (GameObject scoreObj in scoreList) {
			scoreObj.SetActive(true);
			CardManager.addMoveTween(scoreObj, scoreObj.transform.localPosition.x, scoreObj.transform.localPosition.y + 50, 4, UITweener.Style.Once);
		}
		// scoreList[0] exists because four groups were just added; DontRequireReceiver keeps this
		// quiet if the parent has no ChangeAlpha handler.
		parent.SendMessage("ChangeAlpha", scoreList[0], SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// 显示分数
	/// </summary>
	/// <param name="vect"></param>
	/// <param name="symbol"></param>
	/// <param name="score"></param>
	public GameObject AddScore(Vector3 vect, string symbol, int score){
		GameObject obj = GetScoreObj(vect);
        UIAtlas parentAtlas = null;
        // The atlas follows the sign, so the sign and the digits are drawn in matching sprites.
        if ("+".Equals(symbol))
        {
            parentAtlas = LoadPlusAtlas();
        }
        else
        {
            parentAtlas = LoadMinusAtlas();
        }
        
		AddChild(obj, parentAtlas, symbol, -10);
		// The sign is already carried by symbol, so only the absolute value's digits are drawn;
		// for -25, "-" goes at x=-10, "2" at 25 and "5" at 60.
		string scoreString = Mathf.Abs(score).ToString();
		for (int i = 0; i < scoreString.Length; i++) {
			AddChild(obj, parentAtlas, scoreString.Substring(i, 1), (i + 1) * 35 - 10);
		}
		scoreList.Add(obj);
        return obj;
	}
	private static void AddChild(GameObject scoreObj, UIAtlas parentAtlas, string spritename, float x) {
		UISprite child = NGUITools.AddChild<UISprite>(scoreObj);
        child.atlas = parentAtlas;
		child.spriteName = spritename;
		child.transform.parent = scoreObj.transform;
		child.MakePixelPerfect();
		// z=-1 draws each character in front of the group's origin plane.
		child.gameObject.transform.localPosition = new Vector3(x, 0, -1);
	}
	
	/// <summary>
	/// 清除分数
	/// </summary>
	public void DestroyScores(){
		foreach (GameObject scoreObj in scoreList) {
			GameObject.Destroy(scoreObj);
		}
		// The list is cleared after destroying, so a later ShowScore starts from an empty list.
		scoreList.Clear();
	}
	
	
	
	private UISprite SetPlusSignSprite(UISprite sign, GameObject obj){
		sign = NGUITools.AddSprite(obj, LoadPlusAtlas(), "+");
		sign.spriteName = "+";
		sign.transform.parent = obj.transform;
		sign.MakePixelPerfect();
        return sign;
	}
	
	private UISprite SetMinusSignSprite(UISprite sign, GameObject obj){
		sign = NGUITools.AddSprite(obj, LoadMinusAtlas(), "-");
		sign.spriteName = "-";
		sign.transform.parent = obj.transform;
		sign.MakePixelPerfect();
        return sign;
	}
	
	private GameObject GetScoreObj(Vector3 position){
		GameObject obj = new GameObject();
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = position;
		// Each group gets its own UIPanel at depth 1, so it is drawn and faded separately from the
		// parent's widgets.
		UIPanel panel = obj.AddComponent<UIPanel>();
		panel.depth = 1; 
		return obj;
	}

    public static UIAtlas LoadPlusAtlas()
    {
        return Resources.Load("Atlases/Playing_Altas/score_plus", typeof(UIAtlas)) as UIAtlas;
    }

    public static UIAtlas LoadMinusAtlas()
    {
        return Resources.Load("Atlases/Playing_Altas/score_minus", typeof(UIAtlas)) as UIAtlas;
    }
	
	public List<GameObject> ScoreList {
		get { return this.scoreList;}
		set { this.scoreList = value; }
	}
}
