/*
 * Runs a day and night cycle on a sky object that follows the camera. A time value from 0 to 1
 * grows each frame by deltaTime / dayInterval. UpdateSkyWithTime turns that time into sun and moon
 * light rotations, a blend between two sky textures, ambient and fog colors, a cloud tint and a
 * cloud texture swap at most once per day. UpdateSetup has to run first: it caches the renderers
 * and parents the sun and moon billboards to their lights so they turn with them. AnimateTime
 * tweens the same method, and LateUpdate keeps the sky centered on the main camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MobileSkySystem : MonoBehaviour {

	/// <summary>
	/// Uniform scale of the sky object; the billboards are placed at 95% of this distance.
	/// </summary>
	public float scaleFactor = 1000f;

	/// <summary>
	/// Seconds of real time per full cycle; the default 1800 makes one day last 30 minutes.
	/// </summary>
	public float dayInterval = 1800f;

	[Range (0, 1)]
	public float currentTime = .4f;

	public bool updateWithTime = true;

	/// <summary>
	/// Vertical texture coordinate at which the sky textures are sampled for the fog color;
	/// ambientCorrect does the same for ambient light.
	/// </summary>
	public float pixelCorrect = .5f;
	public float ambientCorrect = .6f;

	public float cloudsSpeed = .333f;

	// sky textures
	public Texture2D morningSky;
	public Texture2D afternoonSky;
	public Texture2D eveningSky;
	public Texture2D nightSky;

	// additional textures
	public bool useSkyForEffects = false;
	public Texture2D customAmbientLight;
	public Texture2D customFogColor;
	public Texture2D customCloudsTint;

	public Texture2D[] clouds;

	public Transform cloudsMesh;
	public Transform clearSkyMesh;

	public Texture2D sunColorGradient;

	public Transform sunBillboard;
	public Transform sunDirectLight;

	public Transform moonBillboard;
	public Transform moonDirectLight;

	public Vector3 sunStartAngles = new Vector3 (-90, 270, 0);
	public Vector3 moonStartAngles = new Vector3 (90, 0, 0);

	public bool affectTerrain = false;

	Color lerpedColor = Color.gray;

	Color aLerpedColor = Color.gray;

	/// <summary>
	/// Counts completed cycles; cloud stores the last day whose clouds were swapped, so the test
	/// cloud &lt; day allows one swap per day.
	/// </summary>
	int day = 1;

	Color mainColor;
	Color secondColor;

	Color aMainColor;
	Color aSecondColor;

	int cloud = 0;

	Renderer sr;
	Renderer cr;

	Quaternion sunRotationFrom;
	Quaternion sunRotationTo;

	Quaternion moonRotationFrom;
	Quaternion moonRotationTo;

	void Start (){

		UpdateSetup ();
		UpdateSkyWithTime(currentTime);

	}

	void UpdateSetup (){

		sr = clearSkyMesh.renderer;
		cr = cloudsMesh != null ? cloudsMesh.renderer : null;

		transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);

		sunDirectLight.position = clearSkyMesh.position;
		moonDirectLight.position = clearSkyMesh.position;

		sunDirectLight.localEulerAngles = sunStartAngles;
		moonDirectLight.localEulerAngles = moonStartAngles;

		sunBillboard.position = clearSkyMesh.position;
		moonBillboard.position = clearSkyMesh.position;

		sunBillboard.rotation = sunDirectLight.rotation;
		moonBillboard.rotation = moonDirectLight.rotation;

		sunBillboard.parent = sunDirectLight;
		moonBillboard.parent = moonDirectLight;
		
		// Moves each billboard 0.95 * scaleFactor along its light's local -forward (950 units at
		// the default 1000), to the side the light shines from.
		sunBillboard.transform.Translate (-Vector3.forward * scaleFactor * .95f);
		moonBillboard.transform.Translate (-Vector3.forward * scaleFactor * .95f);

	}

	// Update is called once per frame
	void Update () {

		if(!updateWithTime){ return; }

		// At dayInterval 1800 and 60 fps, each frame adds about 0.0000093.
		currentTime += Time.deltaTime / dayInterval;

		// Wrapping to 0 and counting the day lets the cloud swap in UpdateSkyWithTime fire again
		// in the new cycle.
		if(currentTime > 1f){
			currentTime = 0;
			day ++;
		}

		UpdateSkyWithTime (currentTime);

	}

	public void UpdateSkyWithTime (float time){

		currentTime = time;
				
		// Applies the start angles, then a full turn around local X over one cycle; a time of .25
		// adds 90 degrees.
		sunDirectLight.rotation = Quaternion.Euler (sunStartAngles) * Quaternion.AngleAxis( 360f * time, Vector3.right );
		moonDirectLight.rotation = Quaternion.Euler (moonStartAngles) * Quaternion.AngleAxis( 360f * time, Vector3.right );

		// When deltaTime is zero, as while paused or in the editor, a fixed .03 step is used so
		// the clouds still turn.
		float deltaTime = Time.deltaTime == 0f ? .03f : Time.deltaTime;
		if(cloudsMesh != null)
			cloudsMesh.Rotate (0f, cloudsSpeed * deltaTime, 0f);

		float blend = time;

		// Each quarter of the cycle pairs two sky textures with a 0 to 1 ramp; a time of .1 gives
		// blend .4 from night toward morning.
		if (time < .25) {

			blend = time * 4f;

			sr.sharedMaterial.SetFloat ("_Blend", blend);

			sr.sharedMaterial.SetTexture ("_MainTex", nightSky);
			sr.sharedMaterial.SetTexture ("_Texture2", morningSky);

			if (useSkyForEffects) {

				mainColor = nightSky.GetPixelBilinear (.5f, pixelCorrect);
				secondColor = morningSky.GetPixelBilinear (.5f, pixelCorrect);

				lerpedColor = Color.Lerp (mainColor, secondColor, blend);

				aMainColor = nightSky.GetPixelBilinear (.5f, ambientCorrect);
				aSecondColor = morningSky.GetPixelBilinear (.5f, ambientCorrect);

				aLerpedColor = Color.Lerp (aMainColor, aSecondColor, blend);
			}

		} else if (time < .5) {
			// Ramps from 1 down to 0 with morning as the second color, so the lerped colors go
			// from morning at .25 to afternoon at .5; a time of .3 gives .8.
			blend = 1 - (time - (0.25f)) * 4f;

			sr.sharedMaterial.SetFloat ("_Blend", blend);
			
			sr.sharedMaterial.SetTexture ("_MainTex", afternoonSky);
			sr.sharedMaterial.SetTexture ("_Texture2", morningSky);

			if (useSkyForEffects) {

				mainColor = afternoonSky.GetPixelBilinear (.5f, pixelCorrect);
				secondColor = morningSky.GetPixelBilinear (.5f, pixelCorrect);

				lerpedColor = Color.Lerp (mainColor, secondColor, blend);

				aMainColor = afternoonSky.GetPixelBilinear (.5f, ambientCorrect);
				aSecondColor = morningSky.GetPixelBilinear (.5f, ambientCorrect);
				
				aLerpedColor = Color.Lerp (aMainColor, aSecondColor, blend);
			}

		} else if (time < .75) {

			blend = (time - .5f) * 4f;
			
			sr.sharedMaterial.SetFloat ("_Blend", blend);
			
			sr.sharedMaterial.SetTexture ("_MainTex", afternoonSky);
			sr.sharedMaterial.SetTexture ("_Texture2", eveningSky);

			if (useSkyForEffects) {

				mainColor = afternoonSky.GetPixelBilinear (.5f, pixelCorrect);
				secondColor = eveningSky.GetPixelBilinear (.5f, pixelCorrect);

				lerpedColor = Color.Lerp (mainColor, secondColor, blend);

				aMainColor = afternoonSky.GetPixelBilinear (.5f, ambientCorrect);
				aSecondColor = eveningSky.GetPixelBilinear (.5f, ambientCorrect);

				aLerpedColor = Color.Lerp (aMainColor, aSecondColor, blend);
			}

		} else if (time < 1) {

			// A time of 1 or more matches no branch, so the previous textures and lerped colors
			// stay in place.
			blend = 1 - (time - .75f) * 4f;
			
			sr.sharedMaterial.SetFloat ("_Blend", blend);
			
			sr.sharedMaterial.SetTexture ("_MainTex", nightSky);
			sr.sharedMaterial.SetTexture ("_Texture2", eveningSky);

			if (useSkyForEffects) {

				mainColor = nightSky.GetPixelBilinear (.5f, pixelCorrect);
				secondColor = eveningSky.GetPixelBilinear (.5f, pixelCorrect);

				lerpedColor = Color.Lerp (mainColor, secondColor, blend);

				aMainColor = nightSky.GetPixelBilinear (.5f, ambientCorrect);
				aSecondColor = eveningSky.GetPixelBilinear (.5f, ambientCorrect);

				aLerpedColor = Color.Lerp (aMainColor, aSecondColor, blend);
			}

		}

		// Gradient textures are read along U by time at the middle row, so their left-to-right
		// layout is the daily color sequence.
		Color sunColor = sunColorGradient.GetPixelBilinear (time, .5f);
		
		Color ambientColor = useSkyForEffects ? aLerpedColor : customAmbientLight.GetPixelBilinear(time, .5f);
		RenderSettings.ambientLight = ambientColor;

		RenderSettings.fogColor = useSkyForEffects ? lerpedColor : customFogColor.GetPixelBilinear(time, .5f);

		Color cloudColor = useSkyForEffects ? sunColor : customCloudsTint.GetPixelBilinear(time, .5f);
		if(cr != null)
			cr.sharedMaterial.SetColor ("_TintColor", cloudColor);

		// The swap happens only while the tint alpha is exactly zero, and at most once per day
		// value.
		if (cloud < day && cloudColor.a == 0){

			if(cr != null)
				cr.sharedMaterial.SetTexture ("_MainTex", clouds [Random.Range (0, clouds.Length)]);

			cloud = day;
		}

		sunDirectLight.light.color = sunColor;

		if (affectTerrain && Terrain.activeTerrain != null) {
			// Grass tint follows the same ambient color that is set on RenderSettings above.
			Terrain.activeTerrain.terrainData.wavingGrassTint = ambientColor;
		}

	}

	public void AnimateTime (float targetTime){

		// iTween calls UpdateSkyWithTime with each value from currentTime to targetTime; Update
		// keeps advancing time as well while updateWithTime is set.
		iTween.ValueTo (gameObject, iTween.Hash ("from", currentTime, "to", targetTime, "onupdate", "UpdateSkyWithTime"));

	}

	void LateUpdate (){
		
		// Recentering on the camera keeps the sky dome and billboards at a fixed distance from the
		// viewer.
		if(Camera.main != null)
			transform.position = Camera.main.transform.position;

		DebugHUD.Log("Sky", "Camera: " + Camera.main + ", sky: " + transform.position);
	}

}
