/*
 * Runs the camera through an intro movie, a 3D menu and a two-player follow view, switching music
 * at each change. The intro ends on any key or after 30 seconds. While paused, the camera eases to
 * the CamMenu object and mouse raycasts pick the start, settings or exit button. While playing, it
 * frames both players until Escape reopens the menu, and the V key toggles a free-flying noclip
 * mode that overrides all of this.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {
	public GameObject player;
	public GameObject player2;
	public GameObject start;
	public GameObject startHover;
	public GameObject settings;
	public GameObject settingsHover;
	public GameObject exit;
	public GameObject exitHover;
	
	private bool playingIntro = true;
	private bool paused = true;
	
	public AudioClip menuMusic;
	public AudioClip gameMusic;
	
	public MovieTexture intro;
	
	private int quality;
	
	private GameObject menupoint;
	
	private bool noclip;
	
	void Start () {
		intro.Play();
		menupoint = GameObject.Find("CamMenu");
		StartCoroutine(FinishMovie());
	}
	
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.V)) {
			noclip = !noclip;
			Screen.lockCursor = noclip;
		}
		
		// In noclip, the mouse axes turn the camera and WASD moves it 0.7 units per frame; the
		// early return skips all intro, menu and follow logic.
		if (noclip) {
			Vector3 rot = transform.rotation.eulerAngles;
			rot += new Vector3(-Input.GetAxisRaw("MY"), Input.GetAxisRaw("MX"), 0);
			transform.rotation = Quaternion.Euler(rot);
			
			Vector3 pos = transform.position;
			if (Input.GetKey(KeyCode.W)) {
				pos += transform.forward * 0.7f;
			}
			if (Input.GetKey(KeyCode.S)) {
				pos -= transform.forward * 0.7f;
			}
			if (Input.GetKey(KeyCode.D)) {
				pos += transform.right * 0.7f;
			}
			if (Input.GetKey(KeyCode.A)) {
				pos -= transform.right * 0.7f;
			}
			transform.position = pos;
			return;
		}
		
		if (playingIntro) {
			if (Input.anyKeyDown) {
				audio.clip = menuMusic;
				audio.Play();
				playingIntro = false;
			}
			return;
		}
		if (paused) {
			Vector3 wanted = menupoint.transform.position;
			Quaternion wantedRot = Quaternion.LookRotation(menupoint.transform.position - transform.position + new Vector3(100,1f,0));			
			
			// Lerp by deltaTime times 2 eases the camera, closing roughly that fraction of the
			// remaining gap each frame.
			transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime*2f);
			transform.rotation = Quaternion.Lerp(transform.rotation, wantedRot, Time.deltaTime*2f);
			
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			// Reset every button to its normal look so that only the one under the mouse this
			// frame shows its hover version.
			HideAll();
			RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 20.0f)) {
				// Characters 5 and 6 of the hit object's name pick the button, so any collider hit
				// within 20 units needs a name at least seven characters long.
				string button = hit.transform.name.Substring(5,2);
		        if (button == "st") {
					if (Input.GetMouseButtonDown(0)) {
						paused = false;
						
						audio.clip = gameMusic;
						audio.Play();
					}
					start.SetActive(false);
					startHover.SetActive(true);
				}
				if (button == "se") {
					if (Input.GetMouseButtonDown(0)) {
						int q = QualitySettings.GetQualityLevel();
						q++;
						// Quality cycles through levels 0 to 5, so a click at level 5 wraps to 0.
						if (q > 5) {
							q = 0;
						}
						QualitySettings.SetQualityLevel(q);
					}
					settings.SetActive(false);
					settingsHover.SetActive(true);
				}
				if (button == "ex") {
					if (Input.GetMouseButtonDown(0)) {
						Application.Quit();
					}
					exit.SetActive(false);
					exitHover.SetActive(true);
				}
			}
		} else {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				paused = true;
				
				audio.clip = menuMusic;
				audio.Play();
			}
			
			Vector3 wanted = Vector3.Lerp(player.transform.position, player2.transform.position, 0.5f);
			float dist = Vector3.Distance(player.transform.position, player2.transform.position);
			// The camera pulls back along negative x as the players separate: players 4 units
			// apart put it 9 units behind and 5 above their midpoint.
			Vector3 wantedZoom = wanted + new Vector3(-5-dist*1f,5,0);
			Quaternion wantedRot = Quaternion.LookRotation(wanted - transform.position + new Vector3(0,1f,0));			
			
			transform.position = Vector3.Lerp(transform.position, wantedZoom, Time.deltaTime*2f);
			transform.rotation = Quaternion.Lerp(transform.rotation, wantedRot, Time.deltaTime*2f);
			
		}
	}
	
	void HideAll() {
		start.SetActive(true);
		startHover.SetActive(false);
		settings.SetActive(true);
		settingsHover.SetActive(false);
		exit.SetActive(true);
		exitHover.SetActive(false);
	}
	
	void OnGUI() {
		if (playingIntro) {
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), intro);
		} else if (paused) {
			GUI.Label(new Rect(0,0,100,100), "Quality: " + QualitySettings.GetQualityLevel());
		}
	}
	
	/// <summary>
	/// Ends the intro after 30 seconds if no key has skipped it, with the same switch to menu
	/// music.
	/// </summary>
	IEnumerator FinishMovie() {
		yield return new WaitForSeconds(30f);
		if (playingIntro) {
			playingIntro = false;
			
			audio.clip = menuMusic;
			audio.Play();
		}
	}
}
