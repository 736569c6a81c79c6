/*
 * Cycles the renderer's main texture through Images, holding each frame FrameInterval seconds and
 * waiting AnimInterval seconds between runs. Start caches the material and original scale and
 * shows the first frame, then Update counts the interval down and advances. With
 * DisplayNoneAfterOneAnim set, the object is hidden by zero scale during each pause instead of
 * showing image 0.
 */
using UnityEngine;
public class ImageAnim : MonoBehaviour
{
	private const int HideImageIndex = -1;
	public Texture2D[] Images;
	public float FrameInterval; // 帧间隔
	public float AnimInterval; // 动画间隔
	public bool DisplayNoneAfterOneAnim = false;
	public bool StartFromAnimInterval = false;

	private float CurrentInterval;
	// 当前间隔
	private int CurrentIndex;
	// 当前播放图片的索引
	private int FrameCount;
	// 图片的张数
	private Material CurrentMaterial;
	
	private Vector3 BakScale;

	// Use this for initialization
	void Start ()
	{
		if (StartFromAnimInterval) {
			CurrentInterval = AnimInterval;
		} else {
			CurrentInterval = FrameInterval;
		}
		FrameCount = Images.Length;
		CurrentMaterial = renderer.material;
		BakScale = gameObject.transform.localScale;
		InitCurrentIndex();
		SetCurrentMaterial();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		CurrentInterval -=Time.smoothDeltaTime;
		if (CurrentInterval < 0) { // 一帧结束，设置下一帧
			CurrentIndex ++;
			// 判断当前动画张数是否已经大于总数
			if (CurrentIndex >= FrameCount) {
				InitCurrentIndex();
				CurrentInterval = AnimInterval;
			} else {
				CurrentInterval = FrameInterval;
			}
			SetCurrentMaterial();
		}
	}
	
	private void InitCurrentIndex()
	{
		if (DisplayNoneAfterOneAnim) {
			CurrentIndex = HideImageIndex;
		} else {
			CurrentIndex = 0;
		}
	}
	
	
	private void SetCurrentMaterial()
	{
		// Index -1 stands for hidden. The next advance in Update raises it to 0, so a hidden spell
		// lasts exactly one interval and no image is ever read at -1.
		if (CurrentIndex == HideImageIndex) {
			transform.localScale = Vector3.zero;
		} else {
			transform.localScale = BakScale;
			CurrentMaterial.mainTexture = Images[CurrentIndex];
		}
	}
}
