/*
 * Animates one material of the renderer as a running light by swapping its main texture among
 * frames, so each rendered frame shows one lit position. Update picks a frame index through one of
 * eight programs based on time and moves to the next program every five seconds, wrapping after
 * the last. Setting currentFrame writes the texture, and optionally _Illum, only when the index
 * changes. Pausing restores the off texture and switches to the off shader. All instances register
 * in a shared static list, so setPauseForAll can stop or start every running light at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class changes the main texture of a material bound to the attached attached GameObject's
/// Renderer. This is done in a timebased manner, thus creating a moving lightspot image (Lauflicht)
/// depending on the number of Textures set to the frames member.
/// 
/// WARNING: If alsoOverwriteIlluminTexture is false, the _Illum Property MUST be set. 
/// The Lauflicht class does not writes this Property.
/// Thus the original variables is used. If any self illumination should be seen.
/// The currently rendered self illumination frame and that _Illum originally bound 
/// to the material must be the same graphic.
/// 
/// alsoOverwriteIlluminTexture:
/// 
/// Overwrites the _Illum Property of the material on each frame. 
/// If the above switch should be off, and there exists another _Illum Property it must be set 
/// accordingly to the static _Illum. (e.g if the havy up and down Lauflicht is used)
/// </summary>
public class Lauflicht : MonoBehaviour {
	public float framesPerSecond = 10;			// rate in frames per second at which the Texture
												// of the attached material will be changed

	public Texture2D offFrame;
	public Texture2D[] frames;
	public bool pause = false;

	/// <summary>
	/// Index into themats of the single material that Awake, setPause and currentFrame read and
	/// write; all other materials are never touched.
	/// </summary>
	public int i = 0;

	public Material[] themats;
	/// <summary>
	/// Shared by every instance, filled in Awake and emptied in OnDestroy, so setPauseForAll reaches
	/// all running lights in the scene without needing references to them.
	/// </summary>
	private static ArrayList objectsUsing;
	private void Awake ()
	{
		getObjectsUsing().Add(this.gameObject);
		
		if (lauflichtOffShader == null){
			lauflichtOffShader = Shader.Find("Mobile/Diffuse" );
		}
		
		
		// With no materials assigned in the inspector, the renderer's own materials are animated.
		if (themats == null || themats.Length == 0) {
			themats = this.renderer.materials;
		}
		
		// initialTexture is what a paused light shows: offFrame if given, otherwise whatever
		// texture the material had before animation started.
		if (offFrame == null) {
			initialTexture = themats[i].mainTexture;
		} else {
			initialTexture = offFrame;
		}
		
		
		// If a shader is preset in the inspector, it is forced onto the material so that unpausing
		// later restores the same shader; otherwise the current shader is remembered for that
		// purpose.
		if (initialSelfIlluminShader == null) {
			initialSelfIlluminShader = themats[i].shader;
		} else {
			themats[i].shader = initialSelfIlluminShader;
		}
		
		
		// Forces full opacity while keeping the material's RGB, so the frames are not drawn partly
		// transparent.
		if (themats[i].HasProperty("_Color")) {
			themats[i].SetColor("_Color", new Color(themats[i].color.r, themats[i].color.g, themats[i].color.b, 1.0f));
		}
		
	}
	
	private void OnDestroy ()
	{
		getObjectsUsing().Remove(this.gameObject);
	}
	
	private static ArrayList getObjectsUsing() {
		if (objectsUsing == null) { 
			objectsUsing = new ArrayList(); 		
		}
		return objectsUsing;
	}
	
	public static void setPauseForAll(bool pause) {
		// Each registered object must still carry a Lauflicht component, because GetComponent is
		// dereferenced without a check.
		foreach(GameObject g in getObjectsUsing()) {
			g.GetComponent<Lauflicht>().setPause(pause);
		}
		
	}
	
	private Texture initialTexture;
	public Shader initialSelfIlluminShader;
	public Shader lauflichtOffShader;
	public bool alsoOverwriteIlluminTexture;
	private int _currentFrame;

	public void setPause(bool pause) {
		this.pause = pause;
		
		Shader shader;
		// Pausing swaps in the off shader and the resting texture together; unpausing only
		// restores the shader, and the next Update puts a frame texture back.
		if (pause) {
			shader = lauflichtOffShader;
			themats[i].mainTexture = initialTexture;
			
		} else {
			shader = initialSelfIlluminShader;
		}
		
		themats[i].shader = shader;
	}
	public int currentFrame{
		get{
			return _currentFrame;
		}
		set{
			// The check compares the raw value before clamping, so an index already clamped to the
			// last frame is written again each time the raw value differs from it.
			if (!pause && _currentFrame != value) {				
				// The sine programs can return frames.Length itself; with 4 frames and sin = 1, 4
				// * 1 = 4 becomes 3 here.
				value = Mathf.Min(value, frames.Length - 1);
				if (themats.Length > i) {
					themats[i].mainTexture = frames[value];
				
					if (alsoOverwriteIlluminTexture){
						themats[i].SetTexture("_Illum", themats[i].mainTexture);	
					}
				}
	
			_currentFrame = value;
			}
		}
	
	}
	
	private static readonly int numPrograms = 8;	
	private float timeLastProgramUpdate;
	int currentProgram;
	void Update() {
		if (!pause) {
			currentFrame = calculateCurrentIndex();
			
			// Time.time starts near 0 and so does timeLastProgramUpdate, which means the first
			// program switch comes after about five seconds, then every five seconds, cycling 0 to
			// 7 and back to 0.
			if (Time.time - timeLastProgramUpdate > 5) {
				currentProgram = (currentProgram == numPrograms - 1) ?
						0 : currentProgram + 1;
				timeLastProgramUpdate = Time.time;
			}
		}
	}
	
	int calculateCurrentIndex() {
		switch (currentProgram) {
			case 0: return calcSin(1);
			case 1: return calcRunning(1);
			case 2: return calcSinCos(2);
			case 3: return calcExp(3);
			case 4: return calcSin(2);
			case 5: return calcRunning(0.5f);
			case 6: return calcSinCos(3);
			case 7: return calcExp(5);
		}
		
		// Reached only when currentProgram lies outside 0 to 7, which the wrap in Update prevents.
		return currentFrame + 1;
	}
	
	int calcExp(float dividor) {
		// The absolute tangent grows without bound near its poles, and the modulo folds it back
		// into 0 to frames.Length - 1, which gives sudden jumps between frames.
		int result =(int) (Mathf.Abs(Mathf.Tan(Time.time * framesPerSecond/ dividor)) % frames.Length);
		
		return result;
	}
	
	int calcRunning (float dividor) {
			// Steps through the frames at a steady rate; with 10 fps, a divisor of 0.5 and
			// Time.time 2.3, 46 % 4 frames gives frame 2.
			int result = (int) (Time.time * framesPerSecond / dividor);
			result %= frames.Length;
			
			return result;
		}
	
	int calcSinCos(float dividor) {
			// Cos keeps the argument within -1 to 1, so the absolute sine never exceeds about
			// 0.84; with 10 frames the index stays between 0 and 8.
			int result = (int) (frames.Length * 
				Mathf.Abs(Mathf.Sin(Mathf.Cos(Time.time * framesPerSecond/ dividor))));
				
			return result;
	}
	
	int calcSin(float dividor) {
			// The index sweeps up and down across the frames; with 4 frames and |sin| = 0.6, the
			// result is (int)2.4 = 2.
			int result = (int) (frames.Length * 
					Mathf.Abs(Mathf.Sin(Time.time * framesPerSecond / dividor)));
			
			return result;
		}
}
