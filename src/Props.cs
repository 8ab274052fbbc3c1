/*
 * Behaviour of a collectible on the track. Initiate applies its effect on pickup: nitro,
 * invincibility and magnet act at once and go back to ObjectPool, while gold starts a short
 * fly-to-corner animation in Update and returns to the pool once it has shrunk. While the static
 * isMagnet flag is on, gold also pulls itself toward the player's car.
 */
using UnityEngine;

public class Props : MonoBehaviour {


	
	/// <summary>
	/// 道具类型
	/// </summary>
	public PropsType propsType;
	
	/// <summary>
	/// 模型
	/// </summary>
	public GameObject modelObj;
	
	Transform myTransform;
	
	void Awake(){
		myTransform = transform;
	}
	
	/// <summary>
	/// Undoes what the gold animation changed, including camera parenting, position, shrink and the
	/// animation flag, so the pooled coin can be reused.
	/// </summary>
	void Init(){
		myTransform.parent = null;
		myTransform.position = Vector3.zero;
		myTransform.localScale = Vector3.one;
		myTransform.localEulerAngles = Vector3.zero;
		playAnimation = false;
	}
	
	/// <summary>
	/// 是否开启了磁铁
	/// </summary>
	public static bool isMagnet = false;
	bool playAnimation;
	
	/// <summary>
	/// 过后位置
	/// </summary>
	Vector3 goPosition;
	// Update is called once per frame
	void Update () {
		switch (propsType) {
		case PropsType.Gold:
			if (playAnimation) {
				// Moves 10 × deltaTime of the remaining distance each frame, spins 360° per second
				// and shrinks 4 units of scale per second, going back to the pool once its world
				// scale drops below 0.1.
				myTransform.localPosition += (goPosition - myTransform.localPosition)*Time.deltaTime*10;
				myTransform.Rotate (0, 360 * Time.deltaTime, 0);
				myTransform.localScale-=Vector3.one*4*Time.deltaTime;
				if(myTransform.lossyScale.x <0.1f){
					Init();
					ObjectPool.HideObject(ObjectType.Props,gameObject);
				}
			}else{
				//开启了磁铁
				if(isMagnet){
				// Coins less than 13 units ahead of the car on z, or behind it, ease toward a
				// point 3 above the car; one within 1 on x and 2 on z counts as collected.
				if(myTransform.position.z - GameManger.getCurCar.transform.position.z <13.0f){
						myTransform.position +=( GameManger.getCurCar.transform.position+Vector3.up*3 - myTransform.position)*Time.deltaTime*10;
					if(Mathf.Abs(myTransform.position.x - GameManger.getCurCar.transform.position.x )<1.0f){
						if(myTransform.position.z - GameManger.getCurCar.transform.position.z <2.0f){
							AddGold();
						}
					}
				}
				}
			}
			break;
		}
	}

	/// <summary>
	/// 使用道具
	/// </summary>
	public void Initiate(){
		// Ignores a second pickup while the coin is already flying, so it is not counted twice.
		if (playAnimation) {
			return;
		}

		switch (propsType) {
		case PropsType.N2O:
				AudionManger.inter.Play ("N2O");
				GameManger.getCurCar.N2O+=100;
			ObjectPool.HideObject(ObjectType.Props,gameObject);
				break;
		case PropsType.Gold:
				AddGold();
			break;
		case PropsType.Invincible:
			GameManger.DoInvincible();
			ObjectPool.HideObject(ObjectType.Props,gameObject);
			break;
		case PropsType.Magnet:
			GameManger.DoMagnet();
			ObjectPool.HideObject(ObjectType.Props,gameObject);
			break;
		}
	}

	private void AddGold(){
		AudionManger.inter.Play("Gold");
		PlayerDate.playerGold ++;
		myTransform.parent=Camera.main.transform;
		// Target is the screen's top-left corner at depth 13, in the camera's local space since
		// the coin is now parented to the camera.
		goPosition = Camera.main.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 13)));
		playAnimation = true;
	}
}
