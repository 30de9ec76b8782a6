/*
 * Runs the touch-controlled board from Update, reading every gesture from touches held within
 * touchRadius of the screen projections of the north and south transforms. Two such touches push
 * the board along its right axis and arm a jump, which fires after lifting one finger and then the
 * other within set delays. While airborne, finger offsets queue a kick flip or tail weep that
 * starts once every touch lifts, then scores and spins the board for about a second. Border
 * triggers take over movement through currentState and BorderPosition; otherwise a downward ray
 * sets standing or jumping each frame.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

		/// <summary>
		/// True only for touch 0 held (moved or stationary) within touchRadius of either projected
		/// end; a touch in its Began or Ended frame never counts.
		/// </summary>
		private bool isFirstTouch {
				get {
						if (Input.touches.Length > 0) {
								if (Input.touches [0].phase == TouchPhase.Moved || Input.touches [0].phase == TouchPhase.Stationary) {
										if (Vector2.Distance (Input.touches [0].position, GetNorthPoint ()) < touchRadius || Vector2.Distance (Input.touches [0].position, GetSouthPoint ()) < touchRadius) {
												return true;
										}
								}
						}

						return false;
				}
		}

		private bool isFirstTouchSouth {
				get {
						if (isFirstTouch && Vector2.Distance (Input.touches [0].position, GetSouthPoint ()) < touchRadius) {
								return true;
						}
						return false;
				}
		}

		private bool isFirstTouchNorth {
				get {
						if (isFirstTouch && Vector2.Distance (Input.touches [0].position, GetNorthPoint ()) < touchRadius) {
								return true;
						}

						return false;
				}
		}

		/// <summary>
		/// Same test for touch 1, ignoring which end it is near.
		/// </summary>
		private bool isSecondTouch {
				get {
						if (Input.touches.Length > 1) {
								if (Input.touches [1].phase == TouchPhase.Moved || Input.touches [1].phase == TouchPhase.Stationary) {
										if (Vector2.Distance (Input.touches [1].position, GetNorthPoint ()) < touchRadius || Vector2.Distance (Input.touches [1].position, GetSouthPoint ()) < touchRadius) {
												return true;
										}
								}
						}

						return false;
				}
		}

		/// <summary>
		/// Static, so the index survives scene loads; Start uses it to index mats.
		/// </summary>
		public static int textureNumer = 0; // 0 - first, 1 - second, 2-third
		public float score = 0;
		public static Player instance;
		public bool isStopEnable;
        public string message;
        public float messageDelay;
        private float messageTimer;
        public float touchRadius;
		private bool doubleTapTimerEnabled;
		public float doubleTapDelay;
		private float doubleTapTimer;
		public float jumpFirstTouchDelay;
		public float jumpSecondTouchDelay;
    	private float jumpFirstTouchTimer;
   		private float jumpSecondTouchTimer;
		public float speed;
		private float mod;
		public float jumpSpeed;
		public float rotSpeed;
        public float kickFlipModifier;
        public float tailWeepModifier;
        public float kickFlipTreshHold;
        public float tailWeepTreshHold;
		public float maxVelocityMagnitude;
		public float jumpTestRayDistance;
		public Transform north;
		public Transform south;
        public float LevelTimer;
        public float currentTime;
        public PlayerState currentState;
        /// <summary>
        /// Non-null while inside a Border trigger; Border and Terminator clear it on exit, which
        /// ends border sliding in Update.
        /// </summary>
        public Transform BorderPosition;
		private bool canJump = false;
		private bool canJump2 = false;

        /// <summary>
        /// canKickFlip marks a flip queued by a held gesture, isKickFliping the spin in progress,
        /// and kickFlippingValue its direction, 1 or -1; the tail weep fields below mirror these.
        /// </summary>
        private bool isKickFliping = false;
        private bool canKickFlip = false;
        private float kickFlipingTimer = 0;
        private Vector3 kickFlipStartingRotation;
        private float kickFlippingValue = 0;

        private bool isTailWeeping = false;
        private bool canTailWeep = false;
        private float tailWeepTimer = 0;
        private Vector3 tailWeepStartingRotation;
        private float tailWeepValue = 0;

        private bool wastedDelayStarted = false;
        public float wastedDelay;
        private float wastedTimer;

        public float borderSpeed;
        public float borderScore;
        public bool isRotWhenJumpEnabled = true;


    public Renderer rend;
    public Material first;
    public Material second;
    public Material third;
    public Material[] mats;
		void Awake ()
		{
				instance = this;
		}
		// Use this for initialization
		void Start ()
		{
            // Overwrites any inspector value, scaling the touch zones with the interface button
            // width.
            touchRadius = Interface.defaultButtonSizeX * 2;
            rend.material = mats[textureNumer];
		}
	

		void Update ()
		{
            if (currentState == PlayerState.border)
            {
                if (BorderPosition != null)
                {
                    // The sign of the rotation quaternion's y component, not an Euler angle, picks
                    // the direction along the border's local z axis; the step is borderSpeed / 10
                    // units per frame, unscaled by frame time, so borderSpeed 5 moves 0.5 units a
                    // frame.
                    if (transform.rotation.y > 0)
                        transform.Translate(BorderPosition.TransformDirection(new Vector3(0, 0, -1f) * borderSpeed / 10), Space.World);
                    else
                        transform.Translate(BorderPosition.TransformDirection(new Vector3(0, 0, 1f) * borderSpeed / 10), Space.World);
                    score += borderScore * Time.smoothDeltaTime;

                    SoundPlayer.instance.PlayLoopSound("Truba");
                }
                else
                {
                    rigidbody.isKinematic = false;
                    currentState = PlayerState.stand;
                }
            }

            int newLinesCount = 0;
            int newLinesStart = 0;
            // Counts line breaks and keeps the index of the first one past index 0; above five
            // breaks, the text before it is dropped, so A\nB\nC\nD\nE\nF\n (first break at 1)
            // becomes \nB\nC\nD\nE\nF\n.
            for (int i = 0; i < this.message.Length; i++)
            {
                if (this.message[i] == '\n')
                {
                    newLinesCount++;
                    if (newLinesStart == 0)
                        newLinesStart = i;
                }
            }

            if (newLinesCount > 5)
            {
                this.message = this.message.Substring(newLinesStart, this.message.Length - newLinesStart);
            }
            

            // Only the trick branches below reset messageTimer, so after messageDelay the message
            // is emptied every frame until the next trick.
            if (messageTimer > messageDelay)
            {
                message = string.Empty;
            }
            else
            {
                messageTimer += Time.smoothDeltaTime;
            }

            currentTime += Time.smoothDeltaTime;
            if (currentTime >= LevelTimer)
            {
                UserInterface.Instance.Mode = InterfaceMode.Loose;
            }

            // Commit stage of a queued tail weep: lifting every touch within jumpFirstTouchDelay
            // starts the spin and scores 100, otherwise the queue lapses; tailWeepTimer then times
            // the spin.
            if (canTailWeep && !canKickFlip)
            {
                if (tailWeepTimer < jumpFirstTouchDelay)
                {
                    
                    if (Input.touches.Length == 0)
                    {
                        tailWeepTimer = 0;
                        tailWeepStartingRotation = transform.localEulerAngles;
                        isTailWeeping = true;
                        message += "Tail Weep! +100 \n";
                        messageTimer = 0;
                        score += 100;
                        SoundPlayer.PlaySound("bonus");
                        SoundPlayer.PlaySound("Povorot");
                        canTailWeep = false;
                    }
                }
                else
                {
                    tailWeepTimer = 0;
                    canTailWeep = false;                   
                }
                 tailWeepTimer += Time.deltaTime;
            }

            if (isTailWeeping && !isKickFliping)
            {

                // The spin ends once the timer passes one second; that frame rotates by zero
                // because the value is cleared first.
                if (tailWeepTimer > 1)
                {
                    isTailWeeping = false;
                    tailWeepTimer = 0;
                    tailWeepValue = 0;
                    
                }
                transform.RotateAroundLocal(Vector3.up, 3.1f * tailWeepValue * Time.deltaTime);
         
                tailWeepTimer += Time.deltaTime;
            }

            // Detection stage, only while airborne with no trick queued or running.
            // GetInputNearPoint measures from the north point with x negated, so a north touch 20
            // px right gives -20 and a south touch 20 px left gives 20, which queues tailWeepValue
            // -1.
            if (currentState == PlayerState.jumping && !isKickFliping && !isTailWeeping && !canKickFlip && !canTailWeep)
            {
                if (isFirstTouch && isFirstTouchNorth)
                {
                    Vector3 southDeltaVal = GetInputNearPoint(GetSouthPoint());
                    Vector3 northDeltaVal = GetInputNearPoint(GetNorthPoint());

                    if ((southDeltaVal.x > 15f && northDeltaVal.x < -15f) || (southDeltaVal.x < -15f && northDeltaVal.x > 15f))
                    {
                        if (southDeltaVal.x > 0 && northDeltaVal.x < 0)
                        {
                            tailWeepValue = -1;
                            canTailWeep = true;
                        }
                        else
                        {
                            tailWeepValue = 1;
                            canTailWeep = true;
                        }
                    }

                }
            }

            // The kick flip commit uses the same window and timing as the tail weep and scores 50.
            if (canKickFlip && !canTailWeep)
            {
                if (kickFlipingTimer < jumpFirstTouchDelay)
                {

                    if (Input.touches.Length == 0)
                    {
                        kickFlipingTimer = 0;
                        kickFlipStartingRotation = transform.localEulerAngles;
                        message += "Kick Flip! + 50 \n";
                        messageTimer = 0;
                        score += 50;
                        SoundPlayer.PlaySound("bonus");
                        SoundPlayer.PlaySound("perevorot");
                        isKickFliping = true;
                        canKickFlip = false;

                    }
                }
                else
                {
                    kickFlipingTimer = 0;
                    canKickFlip = false;
                }
                kickFlipingTimer += Time.deltaTime;
            }

            if (isKickFliping && !isTailWeeping)
            {
                if (kickFlipingTimer > 1)
                {

                    isKickFliping = false;
                    kickFlipingTimer = 0;
                    kickFlippingValue = 0;
                }
                transform.RotateAroundLocal(Vector3.right, 6.2f * kickFlippingValue * Time.deltaTime);

                kickFlipingTimer += Time.deltaTime;
            }

            // Runs after the tail weep check, so when both fingers are offset in opposite
            // directions the tail weep is queued first and !canTailWeep blocks this. A south touch
            // 30 px left of the north point gives x = 30 and queues kickFlippingValue 1.
            if (currentState == PlayerState.jumping && !isKickFliping && !isTailWeeping && !canKickFlip && !canTailWeep)
            {
                if (isFirstTouch && isFirstTouchNorth)
                {

                    Vector3 southDeltaVal = GetInputNearPoint(GetSouthPoint());

                    if (southDeltaVal.x > 15f || southDeltaVal.x < -15f)
                    {
                        if (southDeltaVal.x > 0)
                        {
                            kickFlippingValue = 1;
                            canKickFlip = true;
                        }
                        else
                        {
                            kickFlippingValue = -1;
                            canKickFlip = true;
                        }
                    }
                }
            }

			// With exactly one touch, a Began phase opens the window; another Began before
			// doubleTapTimer passes doubleTapDelay zeroes the velocity. The timer also runs while
			// other touch counts are present and is cleared only when the window lapses.
			if(isStopEnable)
			{
				if (currentState == PlayerState.stand || currentState == PlayerState.moving ) 
				{
					if (Input.touches.Length == 1) 
					{
						if(doubleTapTimerEnabled)
						{
							if(doubleTapTimer > doubleTapDelay)
							{
								doubleTapTimer = 0;
								doubleTapTimerEnabled = false;
								
							}
							else
							{
								doubleTapTimer += Time.deltaTime;
								if(Input.touches[0].phase == TouchPhase.Began)
								{
									rigidbody.velocity = Vector3.zero;
								}
							}
						}
						
						if(Input.touches[0].phase == TouchPhase.Began)
						{
							doubleTapTimerEnabled = true;
						}
					}
					else if (doubleTapTimerEnabled)
					{
						doubleTapTimer += Time.deltaTime;
					}
				}	
			}
		    
            // Checked before the flag is raised below, so the delay counts from the next frame; a
            // board that has righted itself by then is left alone.
            if (wastedDelayStarted)
            {
                if (wastedTimer > wastedDelay)
                {
                    wastedTimer = 0;
                    // Euler z between 170 and 190 degrees means upside down; the board is set
                    // upright and placed at height 3.
                    if (transform.eulerAngles.z > 170 && transform.eulerAngles.z < 190)
                    {
                        transform.eulerAngles = Vector3.zero;
                        transform.position = new Vector3(transform.position.x, 3, transform.position.z);
                        rigidbody.velocity = Vector3.zero;
                        SoundPlayer.PlaySound("padenie");
                    }
                    wastedDelayStarted = false;

                }
                else
                {
                    wastedTimer += Time.deltaTime;
                }

            }
            if (currentState == PlayerState.stand || currentState == PlayerState.moving)
            {
                if (transform.eulerAngles.z > 170 && transform.eulerAngles.z < 190)
                {
                    wastedDelayStarted = true;
                }
            }
            
		//move touch zone
			if (currentState == PlayerState.stand || currentState == PlayerState.moving) 
			{
				// isFirstTouch makes one of these checks true, so mod ends as 1 or -1, with north
				// taking precedence when touch 0 is near both ends.
				if (isFirstTouch && isSecondTouch) 
				{
						mod = 0;
                        if (isFirstTouchNorth)
                        {
							mod = 1;
                        }
                        else if (isFirstTouchSouth)
                        {
							mod = -1;
                        }
                        
				speed = 3;
				}
			}
			
			// Moves speed / 2 units along transform.right per frame, unscaled by frame time, while
			// speed drops by the frame time: a push from 3 starts at 1.5 units a frame and fades
			// out after about three seconds.
			if(speed > 0)
            {
                rigidbody.MovePosition(transform.position + transform.right * speed / 2 * mod);
				speed -= Time.smoothDeltaTime;
            }
			if (currentState == PlayerState.stand || currentState == PlayerState.moving) 
			{
				for (int i = 0; i < Input.touches.Length; i++) 
				{
				if (Input.touches [i].phase == TouchPhase.Moved || Input.touches [i].phase == TouchPhase.Stationary) {
					// A dead strip around the screen centre, defaultButtonSizeX wide on the right
					// and defaultButtonSizeY on the left, is ignored; every touch outside it turns
					// the board at rotSpeed degrees per second.
					if (Input.touches [i].position.x > Screen.width / 2 + Interface.defaultButtonSizeX)
							transform.Rotate (new Vector3 (0, rotSpeed * Time.deltaTime, 0));
					else
					if (Input.touches [i].position.x < Screen.width / 2 - Interface.defaultButtonSizeY)
							transform.Rotate (new Vector3 (0, -rotSpeed * Time.deltaTime, 0));
				}
				}
			}

			if(currentState == PlayerState.stand||
	        currentState == PlayerState.moving)
	        {
		        // Jump gesture: holding both touches arms stage one; lifting one within
		        // jumpFirstTouchDelay moves to stage two, and lifting the other within
		        // jumpSecondTouchDelay fires. A lapsed first stage re-arms with a fresh timer
		        // while both are still held.
		        if (isFirstTouch && isSecondTouch) 
		        {
			        if (!canJump)
				        jumpFirstTouchTimer = 0;
			        canJump = true;
		        }
				if (canJump) 
				{
					if(jumpFirstTouchTimer < jumpFirstTouchDelay) 
					{	
				        if (isFirstTouch && !isSecondTouch) 
				        {
					        canJump = false;
					        canJump2 = true;
					        jumpSecondTouchTimer = 0;
				        }
		        		jumpFirstTouchTimer += Time.deltaTime;	
					}
					else
					{	
						jumpFirstTouchTimer = 0;
						canJump=false;	
					}
				}
			

				if (canJump2) 
				{
					if(jumpSecondTouchTimer < jumpSecondTouchDelay)
					{
						if (!isFirstTouch && !isSecondTouch) 
						{
							Jump (Vector3.up * jumpSpeed, transform.position);
                            SoundPlayer.PlaySound("Prizhok");
							canJump2 = false;
				        	currentState = PlayerState.jumping;
						}
						jumpSecondTouchTimer += Time.deltaTime;
					}
					else
					{
						jumpSecondTouchTimer = 0;
						canJump2 = false;
					}
				}
       		 }

            if (currentState != PlayerState.border)
            {
                // This recomputes currentState every frame outside border state, replacing the
                // jumping state set above, so jumping holds only while nothing lies within
                // jumpTestRayDistance below.
                if (Physics.Raycast(transform.position, Vector3.down, jumpTestRayDistance))
                    currentState = PlayerState.stand;
                else
                    currentState = PlayerState.jumping;
                
                // Soft cap: each frame above maxVelocityMagnitude removes 1% of the speed, so 20
                // against a cap of 10 takes about 69 frames to come down.
                if (rigidbody.velocity.magnitude > maxVelocityMagnitude && currentState != PlayerState.border)
                    rigidbody.velocity *= 0.99f;
            }
		}

		/// <summary>
		/// Uses the last held touch within touchRadius of point, always measured from the north
		/// point with x negated and screen y in z; zero when none qualifies.
		/// </summary>
		Vector3 GetInputNearPoint (Vector3 point)
		{
				Vector3 delta = Vector3.zero;
				for (int i = 0; i < Input.touches.Length; i++) {
						if (Input.touches [i].phase == TouchPhase.Moved || Input.touches [i].phase == TouchPhase.Stationary) {
								if (Vector2.Distance (Input.touches [i].position, point) < touchRadius) {
										delta = new Vector3 (-(Input.touches [i].position.x - GetNorthPoint ().x), 0, Input.touches [i].position.y - GetNorthPoint ().y);
					
								}
						}
				}
				return delta;
		}

		/// <summary>
		/// Frame movement of the last held touch near the north end as (dx, 0, dy); GetSouthInput
		/// does the same for the south end.
		/// </summary>
		Vector3 GetNorthInput ()
		{
				Vector3 vec3 = Vector3.zero;
				for (int i = 0; i < Input.touches.Length; i++) {
						if (Input.touches [i].phase == TouchPhase.Moved || Input.touches [i].phase == TouchPhase.Stationary) {
								if (Vector2.Distance (Input.touches [i].position, GetNorthPoint ()) < touchRadius) {
										vec3 = new Vector3 (Input.touches [i].deltaPosition.x, 0, Input.touches [i].deltaPosition.y);
					
								}
						}
				}
				return vec3;
		}

		Vector3 GetSouthInput ()
		{
				Vector3 vec3 = Vector3.zero;
				for (int i = 0; i < Input.touches.Length; i++) {
						if (Input.touches [i].phase == TouchPhase.Moved || Input.touches [i].phase == TouchPhase.Stationary) {
								if (Vector2.Distance (Input.touches [i].position, GetSouthPoint ()) < touchRadius) {
										vec3 = new Vector3 (Input.touches [i].deltaPosition.x, 0, Input.touches [i].deltaPosition.y);
					
								}
						}
				}
				return vec3;
		}

		void  Jump (Vector3 dir, Vector3 position)
		{
				// dir is in the board's own axes.
				rigidbody.AddRelativeForce (dir, ForceMode.Impulse);
        // When enabled, the torque impulse tips the body about its local z axis at takeoff.
        if(isRotWhenJumpEnabled)
				rigidbody.AddRelativeTorque (new Vector3 (0, 0, 45), ForceMode.Impulse);
		}

		/// <summary>
		/// z holds depth from the camera and is dropped by the Vector2 conversion in the distance
		/// tests.
		/// </summary>
		Vector3 GetNorthPoint ()
		{
				return Camera.main.WorldToScreenPoint (north.position);
		}

		Vector3 GetSouthPoint ()
		{
				return Camera.main.WorldToScreenPoint (south.position);
		}

		void  OnGUI ()
		{
				
		}
}
