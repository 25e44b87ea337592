 using UnityEngine;
 
 /// <summary>
 /// 指定したオブジェクトの位置(transform)を、指定したPathの上、をたどるように設定する。
 /// (ITweenPath を利用した Path指定のみ対応)
 /// </summary>
 [RequireComponent(typeof(iTweenPath))]
 public class cs_PathControl : MonoBehaviour
 {
    /// <summary>
    /// パスのループを有効にするかどうか
    /// </summary>
    public bool isLoop = false;

    /// <summary>
    /// パスの情報
    /// </summary>
    public Vector3[] NodeData;

    /// <summary>
    /// パス情報を取得するiTweenPathコンポーネント。
    /// </summary>
    private iTweenPath cp_ITweenPath;

    /// <summary>
    /// 位置の(0.0f～1.0f)設定用(0.0f≦PositionPercent≦1.0f)
    /// </summary>
    public float PositionPercent;

	public bool bMove;

     /// <summary>
     /// Fraction of the path moved per frame, not per second, so speed depends on frame rate.
     /// </summary>
     public float addSpeed= 0.0002f;
     
     /// <summary>
     /// ITweenPathからパス情報を取得する
     /// </summary>
     /// <param name="pathname">iTweenPathで指定したパス名</param>
     bool SetPathPosition_from_ITweenPath(string pathname)
     {
         // ITweenPathコンポーネントが未取得の場合は取得する
         if (cp_ITweenPath == null)
         {
             cp_ITweenPath = GetComponent<iTweenPath>();
             // 取得できない時は、NO SCRIPT エラー
             if (cp_ITweenPath == null) { Debug.LogError("[NO SCRIPT] No there script 'ITween Path' on this object"); return false; }
         }

         // ITweenからパスのノード情報を取得
         // ※PathNameがない場合はnull
         NodeData = iTweenPath.GetPath(pathname);     //パス名を指定
         // If the path is not found, NodeData stays null and Update leaves the position as it is.
         if (NodeData == null) { Debug.LogError("[NOT FOUND/null] path name '" + pathname + "'"); return false; }
     
         return true;
     } 

   /// <summary>
   /// 位置を増やす
   /// </summary>
   void Drive_Increase()
   {
      PositionPercent += addSpeed;
      if (PositionPercent > 1.0f)
      {
          if(isLoop)
              PositionPercent--; 
          else
              PositionPercent = 1.0f;
      }
   }

   /// <summary>
   /// 位置を減らす
   /// </summary>
   void Drive_Decrease()
   {
      PositionPercent -= addSpeed;
      if (PositionPercent < 0.0f)
      {
            PositionPercent = 0.0f;
      }
   }

   /// <summary>
   /// アクセラレーション入力見守り
   /// </summary>
   void Watch_UI_Input()
   {
      bool cmd_Increase = false;    // 増える操作がされたかどうか
      bool cmd_Decrease = false;    // 減る操作がされたかどうか

      //=========================================================
      // キーボードからの入力を扱う
      //=========================================================
      bool Key_Increase = Input.GetKey(KeyCode.A);
      // The A key moves forward and the D key moves back; pressing both together cancels out.
      bool Key_Decrease = Input.GetKey(KeyCode.D);
      if (!(Key_Increase && Key_Decrease))
      {
         cmd_Increase |= Key_Increase;
         cmd_Decrease |= Key_Decrease;
      }


      //=========================================================
      // アクセラレーションの入力を扱う
      //=========================================================
      float Acc_x = Input.acceleration.x;
      // Tilt beyond ±0.2 on x also drives the position: tilting left moves forward, tilting right
      // moves back.
      if      (Acc_x < -0.2f) {cmd_Increase = true;}
      else if (Acc_x >  0.2f) {cmd_Decrease = true;}

      //=========================================================
      // 実際に動かす
      //=========================================================
      if (cmd_Increase) { Drive_Increase(); }
      if (cmd_Decrease) { Drive_Decrease(); }

      // デバッグ用コード
      if (cmd_Increase || cmd_Decrease)
      {
         Debug.Log("Position is " + (100 * PositionPercent) + "%");
      }
   }


   //■公開関数

   /// <summary>
   /// 初期化
   /// </summary>
   public void Initialize( string _strPath )
   {
      // パスのノードデータを取得
      SetPathPosition_from_ITweenPath(_strPath);
   }

   // Update is called once per frame
   void Update()
   {
	   if(bMove == true)
	   {
		   // With bMove set, this step and Watch_UI_Input can both run in one frame and move the
		   // position twice.
		   Drive_Increase();
	   }
      Watch_UI_Input();

      if (NodeData == null) { return; }
      transform.position = iTween.PointOnPath(NodeData, PositionPercent);
      // Faces a point a little further along the path, so the object looks in the direction it
      // travels.
      transform.LookAt(iTween.PointOnPath(NodeData, PositionPercent + addSpeed));
   }
 }
