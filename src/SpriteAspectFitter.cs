using System;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
[RequireComponent (typeof(SpriteRenderer))]
[AddComponentMenu ("Bluepine Works/Sprite Aspect Ratio Fitter", 142)]
public class SpriteAspectFitter : MonoBehaviour {
	public enum AspectMode {
		None,
		WidthControlsHeight,
		HeightControlsWidth,
		FitInParent,
		EnvelopeParent
	}

	[SerializeField]
	private AspectMode m_AspectMode;
	
	[SerializeField]
	private float m_AspectRatio = 1;
	
	[NonSerialized]
	private RectTransform m_Rect;

	[SerializeField]
	private Camera m_OverridenCamera;

	private Camera m_ActiveCamera;


	private SpriteRenderer sprite;
	private Rect spriteRect;

	private Vector3 initialScale;

	private float spritePPU;

	public AspectMode aspectMode {
		get {
			return m_AspectMode;
		}
		set {
			this.m_AspectMode = value;
			SetDirty ();
		}
	}
	
	public float aspectRatio {
		get {
			return m_AspectRatio;
		}
		set {
			this.m_AspectRatio = value;
			SetDirty ();
		}
	}

	void Awake() {
		sprite = GetComponent<SpriteRenderer> ();
		spritePPU = sprite.sprite.pixelsPerUnit;
		spriteRect = sprite.sprite.rect;

		if (m_OverridenCamera != null) {
			m_ActiveCamera = m_OverridenCamera;
		} else {
			m_ActiveCamera = Camera.main;
		}

		initialScale = transform.localScale;
	}

	private void fitEnvelope(bool envelope) {
		var spriteAspect = spriteRect.width / spriteRect.height;
		var cameraAspect = m_ActiveCamera.aspect;
		
		if ((spriteAspect < cameraAspect) == envelope) {
			var worldSpriteWidth = spriteRect.width / spritePPU;
			var widthScale = (m_ActiveCamera.orthographicSize * 2 * m_ActiveCamera.aspect) / worldSpriteWidth;
			transform.localScale = new Vector3 (widthScale, widthScale, widthScale);
		} else {
			var worldSpriteHeight = spriteRect.height / spritePPU;
			var heightScale = (m_ActiveCamera.orthographicSize * 2) / worldSpriteHeight;
			transform.localScale = new Vector3 (heightScale, heightScale, heightScale);
		}
	}

	void Start() {
		UpdateRect ();
	}
	
	private void OnEnable () {
		SetDirty ();
	}

	private void OnDisable () {
	}
	
	
	private void UpdateRect() {
		switch (aspectMode) {
		case AspectMode.WidthControlsHeight:
		case AspectMode.HeightControlsWidth:
			break;
		case AspectMode.FitInParent:
			fitEnvelope (false);
			break;
		case AspectMode.EnvelopeParent:
			fitEnvelope (true);
			break;
		}
	}
	
	public virtual void SetLayoutHorizontal () {
	}
	
	public virtual void SetLayoutVertical () {
	}
	
#if UNITY_EDITOR
	
	public void Update () {
		if (!Application.isPlaying)
			SetDirty ();
	}
	
#endif
	
	protected void SetDirty () {
		UpdateRect ();
	}
}
