/*
 * Plays a sprite sequence on a UI Image, driven by a state machine stepped in Update. Init or
 * Reset set the previous state to MAX, so the next Update treats DRAWING as newly entered, shows
 * the first sprite and enables the image. Frames then advance every interval seconds and, after
 * the last one, either restart or move to CLOSE. Entering CLOSE hides the image, calls OnFinish
 * and then on_finish, and sets isEnd so IsAnimation reports false.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// イベント再生用
	/// </summary>
	public class SpriteAnimationBase : MonoBehaviour {
		public delegate void OnFinishDelegate();
		public OnFinishDelegate OnFinish;
		
		
		public enum STATE{
			WAITING=0,				/// 待機中
			NONE,					/// 待機中
			DRAWING,				/// 描画中
			STOP,					/// 停止（アニメ）
			CLOSE,					/// 終了
			END,					/// 終了
			MAX
		};
		
		public float		interval = 1.0f;		/// アニメーションの切り替え間隔
		
		public STATE		m_eState;
		public STATE		m_eStatePre;
		protected SpriteRenderer	render;
		public Image				image;
		

		protected float		elapsedTime;					/// 経過時間
		protected bool			isEnd;							/// 終了
		
		public Sprite[] sprites;

		[SerializeField]
		private bool isLoop;
		
		[SerializeField]
		private int loopCount;

		protected int count;

		public void Init()
		{
			m_eState	=	STATE.DRAWING;
			m_eStatePre	=	STATE.MAX;
			Reset();
		}
		public virtual void Reset()
		{
			elapsedTime	=	0;
			isEnd		=	false;
			image.enabled = false;
			count = 0;
			m_eState	=	STATE.DRAWING;
			m_eStatePre	=	STATE.MAX;
		}
		
		public void Close(){
			m_eState = STATE.CLOSE;
		}
		
		public virtual void on_finish()
		{
		}
		
		public bool IsAnimation()
		{
			return !isEnd;
		}
		
		public void SetLoop(bool _bFlag,int _iCount)
		{
			isLoop = _bFlag;
			loopCount = _iCount;		
		}

		void Update ()
		{
			bool bStateUpdate = false;
			if( m_eStatePre	!= m_eState )
			{
				m_eStatePre		=	m_eState;
				bStateUpdate	=	true;
			}
			switch( m_eState )
			{
			case STATE.DRAWING:
				if( bStateUpdate )
				{
					image.sprite = sprites[0];
					if( !image.enabled )
					{
						image.enabled = true;
					}
				}
				if( isEnd )
				{
					image.enabled = false;
					return;
				}
				elapsedTime	+=	Time.deltaTime;
				
				// n counts whole intervals: with interval 1 and three sprites, seconds 1 to 2 show
				// sprites[0], 3 to 4 show sprites[2], and at 4 n becomes 4, past the end.
				int n = (int)(elapsedTime/interval);
				if(0 < n && n<= sprites.Length){
					image.sprite = sprites[n-1];
				}
				
				if( sprites.Length < n )
				{
					bool bNext	=	false;
					// A negative loopCount with looping on repeats forever; otherwise restarts
					// continue while count is at most loopCount, so loopCount 2 restarts three
					// times before closing.
					if( loopCount < 0 && isLoop )
					{
						bNext	=	true;
					}
					else if( count <= loopCount && isLoop ){
						bNext = true;
						count++;
					}
					else
					{
						m_eState = STATE.CLOSE;
					}
					if( bNext )
					{
						elapsedTime	= 0;
					}
				}
				
				break;
			case STATE.STOP:
				if( bStateUpdate )
				{
				}
				break;
			case STATE.CLOSE:
				if( bStateUpdate )
				{
					image.sprite = null;
					image.enabled = false;
					if( OnFinish != null )
					{
						OnFinish();
					}
					on_finish();
					isEnd		=	true;
				}
				break;
			case STATE.END:
				break;
			}



		}

		
		
	}
}
