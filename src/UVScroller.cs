/*
 * Plays a sprite sheet by moving and scaling the texture window over a colCount by rowCount grid
 * at FrameRate cells per second, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UVScroller : MonoBehaviour {
	
	public int rowNumber;
	public int colNumber;

	public int colCount = 4;
	public int rowCount = 4;
	
	public int totalCells = 16;
	
	public int FrameRate = 30;

	public float fIndex;
	
	private Vector2 offset = Vector2.zero;
	
	public string _Texture = "_MainTex";
	
	public int _Repeats;
	public int _RepeatsMax;
	
	public bool _LoopForever = true;
	
	public Renderer _Renderer;
	
	void Awake () 
	{
		
		if(_Renderer == null) {
			_Renderer = GetComponent<Renderer>();	
		}

		rowNumber = 0;
		colNumber = 0;
		offset = Vector2.zero;
		fIndex = 0;
		_Repeats = _RepeatsMax;
	}
	
	/// <summary>
	/// Repeats the Awake reset and shows the renderer again, so a reused object restarts.
	/// </summary>
	void OnEnable() {
		rowNumber = 0;
		colNumber = 0;
		offset = Vector2.zero;
		fIndex = 0;
		_Repeats = _RepeatsMax;
		_Renderer.enabled = true;
	}
	
	void Update () {
		
		fIndex += Time.deltaTime * FrameRate;
		if (fIndex > totalCells)
		{
			fIndex = 0;
			if(!_LoopForever) {
				_Repeats--;
				// _Repeats starts at _RepeatsMax and hides the renderer once below zero, so a
				// _RepeatsMax of 0 plays one pass.
				if(_Repeats < 0) {
					_Renderer.enabled = false;
				}
			}
		}
		int index = (int)fIndex;
		Vector2 size = new Vector2((1.0f/colCount),(1.0f/rowCount));
		float u = index % colCount;
		float v = index / colCount;
		// V is flipped because texture rows run bottom-up: in a 4×4 sheet, index 5 gives u 1, v 1
		// and offset (0.25, 0.5).
		offset = new Vector2((u + colNumber) * size.x, 1.0f - size.y  - (v + rowNumber) * size.y  );

		_Renderer.sharedMaterial.SetTextureOffset (_Texture, offset);
		_Renderer.sharedMaterial.SetTextureScale (_Texture, size);
	}
		
}
