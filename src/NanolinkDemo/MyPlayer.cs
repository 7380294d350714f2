/*
 * The player whose index matches the client index turns arrow keys or a tap into a target position
 * and sends it through NanoClient, onEvent applies targets received from others, and FixedUpdate
 * eases every player toward its target.
 */
using Nanolink;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

namespace NanolinkDemo {
	public class MyPlayer : MonoBehaviour {
		int playerIndex = -1;
		float lastMove;

		const float DELTA = 0.5f;

		Vector3 targetPosition;

		float moveSpeed = 10;

		void Start() {
			// The index is the last character of the object name, so "player-3" gives 3, and a
			// name ending in a non-digit makes int.Parse throw.
			string playerIndexStr = this.name.Substring(this.name.Length - 1);
			playerIndex = int.Parse(playerIndexStr);

			this.targetPosition = this.transform.position;
		}

		void Update() {
			if (NanoClient.getInt("mode", -1) == 0) {
				return;
			}
			if (NanoClient.getString("status") != "connected") {
				return;
			}
			if (playerIndex != NanoClient.getInt("client-index", -1)) {
				return;
			}

			doMove();
		}

		void FixedUpdate() {
			// Because this runs in FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s
			// step the object covers 20% of the remaining distance each step.
			this.transform.position = Vector3.LerpUnclamped(this.transform.position, targetPosition, Time.deltaTime * moveSpeed);
		}

		void doMove() {
			bool isMoved = false;
			float deltax = 0;
			float deltay = 0;
			// Only one key counts per frame, checked in the order up, right, down, left.
			if (Input.GetKey(UnityEngine.KeyCode.UpArrow)) {
				deltay = DELTA;
			} else if (Input.GetKey(UnityEngine.KeyCode.RightArrow)) {
				deltax = DELTA;
			} else if (Input.GetKey(UnityEngine.KeyCode.DownArrow)) {
				deltay = -DELTA;
			} else if (Input.GetKey(UnityEngine.KeyCode.LeftArrow)) {
				deltax = -DELTA;
			}
			if (deltax != 0 || deltay != 0) {
				this.targetPosition = this.transform.position + new Vector3(deltax, deltay, 0);
				isMoved = true;
			}
			if (Input.touchCount == 1) {
				var touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began) {
					var pos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));

					var dt = Time.realtimeSinceStartup - lastMove;
					var dx = Mathf.Abs(pos.x - targetPosition.x);
					var dy = Mathf.Abs(pos.y - targetPosition.y);

					// A tap 0.25 or more away on either axis needs 0.05 s since the last move,
					// while a nearer one must be over 0.1 away and wait over 0.1 s, so a tap 0.2
					// away after 0.07 s is ignored.
					if (((dx >= 0.25f || dy >= 0.25f) && dt >= 0.05f) || ((dx > 0.1f || dy > 0.1) && dt > 0.1f)) {
						this.targetPosition = new Vector3(pos.x, pos.y, this.transform.position.z);
						isMoved = true;
					}
				}
			}
			if (isMoved) {
				lastMove = Time.realtimeSinceStartup;
				moveEvent();
			}
		}

		public void moveEvent() {
			Hashtable item = new Hashtable();
			item.Add("name", "move");
			item.Add("target", this.targetPosition);

			NanoClient.send(GameSerialize.toBytes(item), 255);
		}

		public void onEvent(Hashtable values) {
			string name = (string)values["name"];
			if (name == "move") {
				this.targetPosition = (Vector3)values["target"];
			} else {
				Debug.Log("未支持的 Player::onEvent 事件: " + name);
			}
		}
	}
}
