/*
 * Extends ScrollRect so content settles on discrete pages spaced evenly along normalizedPosition.
 * targetPosition holds the snap point for the current page indexes, and Update eases toward it
 * whenever no drag is in progress, raising OnFixPosition on arrival. After the first drag or
 * Scroll call, Update also rederives the indexes from the live position on every frame until the
 * target is reached, raising OnUpdateSelect. Ending a drag snaps to the current index, or steps
 * one page when the drag stayed on its starting page but travelled far enough.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace jp.co.Fentatro.CQCommon.UI
{
	public class SnapScrollRect : ScrollRect {

		[SerializeField]
		private int horizontalPages = 3;

		[SerializeField]
		private int verticalPages = 3;

		public float smooth = 10;

		[Range(0,1)]
		public float snapSensitivity = 0.3f;

		public int hIndex;
		public int vIndex;

		[System.Serializable]
		public class OnUpdateSelectEvent  : UnityEvent<int, int> {};  	
		
		[FormerlySerializedAs("OnUpdateSelect")]
		[SerializeField]
		protected OnUpdateSelectEvent onUpdateSelect = new OnUpdateSelectEvent();

		[System.Serializable]
		public class OnFixPositionEvent  : UnityEvent {};  	
		
		[SerializeField]
		[FormerlySerializedAs("OnFixPosition")]
		protected OnFixPositionEvent onFixPosition = new OnFixPositionEvent();

		private Vector2 targetPosition;

		private float hPerPage;
		private float vPerPage;

		private bool dragging;

		private int dragStartHIndex;
		private int dragStartVIndex;

		private bool isScrollControllActive = false;

		public int HorizontalPages
		{
			get { return horizontalPages; }
			set
			{
				horizontalPages = value;
				// Pages sit at multiples of this step between 0 and 1: 3 pages give 0.5, so page
				// positions are 0, 0.5 and 1.
				hPerPage = 1f / (horizontalPages - 1);
			}
		}

		public int VerticalPages
		{
			get { return verticalPages; }
			set
			{
				verticalPages = value;
				vPerPage = 1f / (verticalPages - 1);
			}
		}

		public OnUpdateSelectEvent OnUpdateSelect
		{
			get { return onUpdateSelect; }
			set { onUpdateSelect = value; }
		}

		public OnFixPositionEvent OnFixPosition
		{
			get { return onFixPosition; }
			set { onFixPosition = value; }
		}

		protected override void Awake()
		{
			base.Awake();

			// Repeats the setter math because inspector values are written straight to the fields,
			// bypassing the properties.
			hPerPage = 1f / (horizontalPages - 1);
			vPerPage = 1f / (verticalPages - 1);
		}

		protected override void Start()
		{
			base.Start();
			targetPosition = GetSnapPosition();
		}

		private void Update(){

			if(!dragging && normalizedPosition != targetPosition){			
				/* Slide to target gradually. */
				normalizedPosition = Vector2.Lerp(normalizedPosition, targetPosition, smooth * Time.deltaTime);
				// The threshold and exact assignment end the ease; afterwards the inequality above
				// is false, so the slide and OnFixPosition stop.
				if(Vector2.Distance(normalizedPosition, targetPosition) < 0.009f){									
					/* End sliding. */
					normalizedPosition = targetPosition;
					onFixPosition.Invoke();
				}
			}
			
			if(isScrollControllActive && normalizedPosition != targetPosition){
				UpdateIndex();
			}
		}


		public override void OnBeginDrag(PointerEventData eventData){
			base.OnBeginDrag(eventData);
			
			dragging = true;

			isScrollControllActive = true;
			
			dragStartHIndex = hIndex;
			dragStartVIndex = vIndex;
		}

		public override void OnEndDrag(PointerEventData eventData){
			base.OnEndDrag(eventData);

			targetPosition = GetSnapPosition();
			
			dragging = false;

			if (viewport != null)
			{
				Canvas canvas = this.gameObject.GetComponentInParent<Canvas>();
				// Viewport sizeDelta is in canvas units; the scale factor converts it to screen
				// pixels to match the pointer delta.
				Vector2 vpSize = viewport.sizeDelta * canvas.scaleFactor;

				var dragInfo = eventData.position - eventData.pressPosition;
				// A flick counts only if UpdateIndex did not already change page during the drag;
				// otherwise the snap above is kept.
				if (horizontal &&  dragStartHIndex == hIndex)
				{
					var width = vpSize.x;
					var sensitive = width * snapSensitivity;
					if (Mathf.Abs(dragInfo.x) > sensitive)
					{
						// A leftward drag (negative x) advances to the next page; with
						// snapSensitivity 0.3 on a 1000-pixel viewport, the drag must exceed 300
						// pixels.
						ScrollHorizontal(dragInfo.x < 0);
					}
				}
				if (vertical && dragStartVIndex == vIndex)
				{
					var width = vpSize.y;
					var sensitive = width * snapSensitivity;
					if (Mathf.Abs(dragInfo.y) > sensitive)
					{
						ScrollVertical(dragInfo.y < 0);
					}
				}
			}
		}

		public bool Scroll(int  horizontalIndex, int  verticalIndex){
						
			isScrollControllActive = true;
			
			int prevHIndex = hIndex;
			int prevVIndex = vIndex;
			
			// An index outside 0 to pages minus one leaves that axis unchanged, so Scroll(5, 0) on
			// three horizontal pages keeps hIndex.
			if(horizontalPages>horizontalIndex && horizontalIndex>=0){
				hIndex = horizontalIndex;
			}
			if(verticalPages>verticalIndex && verticalIndex>=0){
				vIndex = verticalIndex;
			}
			
			targetPosition = GetSnapPosition();
		
			return prevHIndex != hIndex || prevVIndex != vIndex;
		}
		
		public bool isScrollableNext(){
			if(horizontal){
				return horizontalPages > hIndex+1;
			}else{
				return verticalPages > vIndex+1;
			}			
		}
		
		public bool isScrollablePrev(){
			if(horizontal){
				return 1 <= hIndex;
			}else{
				return 1 <= vIndex;
			}			
			
		}
		
		public bool ScrollHorizontal(bool isNext){
			int index = hIndex;
			if(isNext){
				if(horizontalPages>index+1){
					index++;
				}
			}else{
				if( 1 <= index){
					index--;
				}
			}
			
			return Scroll(index,vIndex);
		}

		public bool ScrollVertical(bool isNext){
			int index = vIndex;
			if(isNext){
				if(verticalPages>index+1){
					index++;
				}
			}else{
				if( 1 <= index){
					index--;				
				}
			}
			
			return Scroll(hIndex,index);
		}
		
		void UpdateIndex(){
			int currentHIndex = -1;
			int currentVIndex = -1;
			
			if (horizontal && horizontalPages > 0)
			{
				// Rounds to the nearest page: x 0.7 with step 0.5 gives 1.4, so page 1; the clamp
				// absorbs elastic overscroll past 0 or 1.
				currentHIndex = Mathf.RoundToInt(normalizedPosition.x / hPerPage);
				currentHIndex = Mathf.Clamp(currentHIndex, 0, horizontalPages - 1);
				hIndex = currentHIndex;
			}
			
			if (vertical && verticalPages > 0)
			{
				currentVIndex = Mathf.RoundToInt(normalizedPosition.y / vPerPage);
				currentVIndex = Mathf.Clamp(currentVIndex, 0, verticalPages - 1);
				vIndex = currentVIndex;
			}
			
			onUpdateSelect.Invoke(hIndex,vIndex);
		}

		private Vector2 GetSnapPosition()
		{
			return new Vector2(
				horizontal && horizontalPages > 0 ? hIndex * hPerPage : normalizedPosition.x,
				vertical && verticalPages > 0 ? vIndex * vPerPage : normalizedPosition.y);
		}
	}
}
