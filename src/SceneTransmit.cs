using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Transición de escenas
/// </summary>
public class SceneTransmit : MonoBehaviour {
	/// <summary>
	/// Start and Update do nothing while false, and imgHud stays unset, so SetFadeIn or SetFadeOut
	/// would fail on it.
	/// </summary>
	public bool isEnabled;
	public bool onStart;
	public float transmitSpeed=5;
	Image imgHud;
	float fAlpha=1;
	bool bFadeIn,bFadeOut;
	 int iScreenTofade;

	public static SceneTransmit instnace=null;

	//Singlenton
	void Awake(){
		if (instnace == null) {
			instnace = this;
		} else {
			// Removes only this component from a duplicate; its GameObject stays alive.
			Destroy(this);
		}

	}

	void Start () {
		if (isEnabled == false) {
			return;
		}

		imgHud = transform.FindChild ("Hud").GetComponent<Image> ();
		if (onStart == true) {
			SetFadeIn ();						
		} else {
			imgHud.gameObject.SetActive (false);
		}

	}
	
	void Update () {
		if (isEnabled == false) {
			return;
		}

		if (bFadeIn) {
			// The alpha step scales with frame time, so fade length follows transmitSpeed rather
			// than frame rate.
			fAlpha= Mathf.Lerp (fAlpha, fAlpha-Time.smoothDeltaTime*transmitSpeed, Time.deltaTime*transmitSpeed);
		} else if (bFadeOut) {
			fAlpha= Mathf.Lerp (fAlpha, fAlpha+Time.smoothDeltaTime*transmitSpeed, Time.deltaTime*transmitSpeed);
		}else{
			return;
		}

		//Evitar errores con alfa negativo o mayor a uno
		if (fAlpha<=0) {
			fAlpha=0;
			bFadeIn = false;
			imgHud.gameObject.SetActive(false);
		} else if (fAlpha>1) {
			fAlpha=1;
			bFadeOut = false;
			FaceOutNextScreen();
		}

		Color clrAlpha= imgHud.color;
		clrAlpha.a= fAlpha;
		imgHud.color= clrAlpha;
		
	}
	//Desvanece la pantalla de negra a cristalina
	public void SetFadeIn(){
		fAlpha = 1;
		imgHud.gameObject.SetActive (true);
		bFadeIn = true;
	}

	//Desvanece la pantalla de cristalina a negra
	public void SetFadeOut(int nextScreen){
		// Build index handed to SceneManager.LoadScene when the fade-out ends.
		iScreenTofade = nextScreen;
		fAlpha = 0;
		imgHud.gameObject.SetActive (true);
		bFadeOut = true;
	}

	//Carga la siguiente pantalla
	void FaceOutNextScreen(){
		SceneManager.LoadScene (iScreenTofade);
	}
}
