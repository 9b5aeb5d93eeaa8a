/*
 * Drives a computer-controlled motorbike around a loop of waypoint transforms found under the
 * object tagged "container". Each Update reads the speed and pushes the motor and steer inputs
 * left from the previous frame into the wheel colliders. NavigateTowardsWaypoint then computes new
 * inputs from the target waypoint's position in the bike's local space, and it advances the index
 * when the bike is close enough, counting a lap on wraparound. FixedUpdate tunes angular drag and
 * places the visible wheel meshes by raycasting each wheel's suspension. Reset puts the bike back
 * at the last passed waypoint when it faces away too long or stops making progress.
 */
using System;
using System.Collections;

[Serializable()]
public class AI_Bike : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Throttle factor multiplied into Torque for the rear wheel; -1 applies torque backward.
    /// </summary>
    public float mototrInput;
    private float SteerInput;
    private UnityEngine.GameObject waypointContainer;
    private UnityEngine.Transform[] waypoints;
    private int currentWaypoint;
    /// <summary>
    /// Distance in local units at which the current waypoint counts as reached.
    /// </summary>
    public float changer;
    public UnityEngine.Transform wayPoint;
    public UnityEngine.GameObject Anim;
    public string[] Acts;
    public UnityEngine.Transform CoM;
    public float CurSpeed;
    public float MaxSpeed;
    public float MinSpeed;
    public float Torque;
    public float MaxTorque;
    public UnityEngine.WheelCollider WheelF;
    public UnityEngine.WheelCollider WheelR;
    public UnityEngine.Transform WFmesh;
    public UnityEngine.Transform WRmesh;
    private float SteerAngle;
    private float RotVal1;
    private float RotVal2;
    /// <summary>
    /// Unlike currentWaypoint, this count never wraps, so it grows with every waypoint passed
    /// across all laps.
    /// </summary>
    public int myWayPoint;
    public int AILap;
    public UnityEngine.GameObject backtrigger;
    public bool stop;
    private bool flag;
    /// <summary>
    /// Consecutive frames of stalled or off-course progress; 30 triggers Reset.
    /// </summary>
    private int counter;
    private int last_distance;
    private UnityEngine.GameObject[] enemies;
    private UnityEngine.GameObject player;
    private bool start_flag;
    /// <summary>
    /// Consecutive frames with the target behind the bike; 20 triggers Reset.
    /// </summary>
    private int wrong_direction;
    public AI_Bike()
    {
        this.changer = 8;
        this.MaxSpeed = 400;
        this.Torque = 40;
        this.MaxTorque = 1000;
    }
    
    public virtual void Start()
    {
        this.waypointContainer = UnityEngine.GameObject.FindGameObjectWithTag("container");
        this.GetWaypoints();
        // Moves the physics center of mass to the CoM transform's local position, so CoM must be
        // assigned before Start.
        this.rigidbody.centerOfMass = this.CoM.localPosition;
        this.rigidbody.interpolation = UnityEngine.RigidbodyInterpolation.Interpolate;
        this.enemies = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
        this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
    }
    
    public virtual void FixedUpdate()
    {
        // Above speed 50, angular drag is 4 with the front wheel grounded and 2 while it is
        // airborne; at or below 50 it is left unchanged here.
        if (!(this.CurSpeed <= 50) && this.WheelF.isGrounded)
        {
            this.rigidbody.angularDrag = 4;
        }  
        else
        {
            if (!(this.CurSpeed <= 50) && !this.WheelF.isGrounded)
            {
                this.rigidbody.angularDrag = 2;
            }
        }
        if (this.WheelF.isGrounded && this.WheelR.isGrounded)
        {
            // When both wheels are down but the bike leans more than 45 degrees from vertical
            // while steering, a roll torque is applied in the steer direction.
            if (!(UnityEngine.Vector3.Angle(UnityEngine.Vector3.up, this.transform.up) <= 45) && this.SteerInput != 0)
            {
                this.rigidbody.AddRelativeTorque(UnityEngine.Vector3.forward * 100 * this.SteerInput);
            }  
            else
            {
                this.rigidbody.angularDrag = 4;
            }
        }
        UnityEngine.RaycastHit hit= new UnityEngine.RaycastHit();
        UnityEngine.Vector3 p1 = this.WheelF.transform.TransformPoint(this.WheelF.center);
        // The ray length covers the full suspension plus the radius; on a hit the mesh sits one
        // radius above the contact point, otherwise it hangs at full suspension extension.
        if (UnityEngine.Physics.Raycast(p1, -this.WheelF.transform.up, out hit, (this.WheelF.suspensionDistance + this.WheelF.radius)))
        {
            this.WFmesh.transform.position = (hit.point + (this.WheelF.transform.up * this.WheelF.radius));
        }  
        else
        {
            this.WFmesh.transform.position = (p1 - (this.WheelF.transform.up * this.WheelF.suspensionDistance));
        }
        this.WFmesh.transform.rotation = (this.WheelF.transform.rotation * UnityEngine.Quaternion.Euler(this.RotVal1, this.WheelF.steerAngle, 0));
        // rpm times 6 gives degrees per second (360/60); for example 100 rpm spins the mesh 600
        // degrees per second.
        this.RotVal1 = (this.RotVal1 + (this.WheelF.rpm * 6 * UnityEngine.Time.deltaTime));
        UnityEngine.WheelHit hit1= new UnityEngine.WheelHit();
        this.WheelF.GetGroundHit(out hit1);
        UnityEngine.RaycastHit hit2= new UnityEngine.RaycastHit();
        UnityEngine.Vector3 p2 = this.WheelR.transform.TransformPoint(this.WheelR.center);
        if (UnityEngine.Physics.Raycast(p2, -this.WheelR.transform.up, out hit2, (this.WheelR.suspensionDistance + this.WheelR.radius)))
        {
            this.WRmesh.transform.position = (hit2.point + (this.WheelR.transform.up * this.WheelR.radius));
        }  
        else
        {
            this.WRmesh.transform.position = (p2 - (this.WheelR.transform.up * this.WheelR.suspensionDistance));
        }
        this.WRmesh.transform.rotation = (this.WheelR.transform.rotation * UnityEngine.Quaternion.Euler(this.RotVal2, this.WheelR.steerAngle, 0));
        this.RotVal2 = (this.RotVal2 + (this.WheelR.rpm * 6 * UnityEngine.Time.deltaTime));
        UnityEngine.WheelHit hit3= new UnityEngine.WheelHit();
        this.WheelR.GetGroundHit(out hit3);
        // Engine pitch tracks rear wheel rpm, so 400 rpm against MaxSpeed 400 gives pitch 1.
        this.audio.pitch = (this.WheelR.rpm / this.MaxSpeed);
    }
    
    public virtual void Update()
    {
        this.CurSpeed = (this.rigidbody.velocity.magnitude * 3.0f);
        // These use the inputs set by the previous NavigateTowardsWaypoint call, so the wheels lag
        // the AI decision by one frame.
        this.WheelR.motorTorque = (this.Torque * this.mototrInput);
        this.WheelF.steerAngle = (this.SteerAngle * this.SteerInput);
        this.NavigateTowardsWaypoint();
        // Later checks overwrite earlier ones: at speed 90, steer becomes 8, then 9, then 9 with
        // motor -1 from the >80 check; at 110, the >100 value of 10 is replaced by 9, so above 80
        // the bike always steers at 9 and brakes.
        if (!(this.CurSpeed <= 30))
        {
            this.SteerAngle = 8;
        }
        if (!(this.CurSpeed <= 60))
        {
            this.SteerAngle = 9;
        }
        if (!(this.CurSpeed <= 100))
        {
            this.SteerAngle = 10;
        }
        if (!(this.CurSpeed <= 120))
        {
            this.SteerAngle = 1;
            this.mototrInput = -1;
        }
        if (!(this.CurSpeed >= 30))
        {
            this.SteerAngle = 27;
        }
        if (!(this.CurSpeed <= 80))
        {
            this.SteerAngle = 9;
            this.mototrInput = -1;
        }
    }
    
    public virtual void NavigateTowardsWaypoint()
    {
        // Toward flattens the waypoint to the bike's height, so tr.z is distance ahead and tr.x is
        // distance to the side.
        UnityEngine.Vector3 tr = AI_Bike.Toward(this.transform, this.waypoints[this.currentWaypoint]);
        // wayPoint is the previously passed waypoint and serves as the Reset spot; at index 0 it
        // falls back to waypoint 0 itself.
        if (this.currentWaypoint > 0)
        {
            this.wayPoint = this.waypoints[(this.currentWaypoint - 1)];
        }  
        else
        {
            this.wayPoint = this.waypoints[this.currentWaypoint];
        }
        if (!(tr.z <= 0))
        {
            this.wrong_direction = 0;
        }  
        else
        {
            this.wrong_direction++;
            if (this.wrong_direction >= 20)
            {
                this.Reset();
            }
        }
        // SteerInput is the sideways share of the direction, between -1 and 1.
        this.SteerInput = (tr.x / tr.magnitude);
        // With tr=(2.8,0,9.6) and magnitude 10, steer is 0.28 and throttle is 0.96-0.28=0.68; at
        // steer 0.5 or more the throttle is held at 0.5.
        if (!(UnityEngine.Mathf.Abs(this.SteerInput) >= 0.5f))
        {
            this.mototrInput = ((tr.z / tr.magnitude) - UnityEngine.Mathf.Abs(this.SteerInput));
        }  
        else
        {
            this.mototrInput = 0.5f;
        }
        // A stall frame is one where the whole-unit distance is unchanged, exceeds 30, or the bike
        // has fallen below y=-100, counted only after the first waypoint is reached.
        int my_distance = ((int)(tr.magnitude));
        // When the game is paused with timeScale 0, the stall counter and distance are left
        // untouched.
        if (UnityEngine.Time.timeScale != 0)
        {
            if ((my_distance == this.last_distance || my_distance > 30 || !(this.transform.position.y >= -100)) && this.start_flag)
            {
                this.counter++;
                if (this.counter == 30)
                {
                    this.Reset();
                }
            }
            else
            {
                this.counter = 0;
            }
            this.last_distance = my_distance;
        }
        if (!(tr.magnitude >= this.changer))
        {
            this.start_flag = true;
            this.currentWaypoint++;
            this.myWayPoint++;
            if (this.currentWaypoint >= this.waypoints.Length)
            {
                this.currentWaypoint = 0;
                this.AILap++;
            }
        }
    }
    
    public virtual void GetWaypoints()
    {
        this.waypoints = AI_Bike.GetWaypoints(this.waypointContainer);
    }
    
    /// <summary>
    /// The waypoints that the riders follow, shared with the player's bike.
    /// </summary>
    public static UnityEngine.Transform[] GetWaypoints(UnityEngine.GameObject waypointContainer)
    {
        UnityEngine.Transform[] all = waypointContainer.GetComponentsInChildren<UnityEngine.Transform>();
        // GetComponentsInChildren includes the container's own transform, which the loop skips, so
        // the array is one shorter and holds the children in hierarchy order.
        UnityEngine.Transform[] waypoints = new UnityEngine.Transform[(all.Length - 1)];
        int count = 0;
        foreach (UnityEngine.Transform child in all)
        {
            if (child != waypointContainer.transform)
            {
                waypoints[count] = child;
                count++;
            }
        }
        return waypoints;
    }
    
    /// <summary>
    /// The waypoint as the rider sees it, flattened to the rider's own height; a waypoint is
    /// reached when this is shorter than changer.
    /// </summary>
    public static UnityEngine.Vector3 Toward(UnityEngine.Transform rider, UnityEngine.Transform waypoint)
    {
        return rider.InverseTransformPoint(new UnityEngine.Vector3(waypoint.position.x, rider.position.y, waypoint.position.z));
    }
    
    public virtual void Reset()
    {
        // Puts the bike 2 units above the last passed waypoint, facing along that waypoint's
        // rotation.
        this.transform.position = new UnityEngine.Vector3(this.wayPoint.position.x, (this.wayPoint.position.y + 2), this.wayPoint.position.z);
        this.transform.rotation = this.wayPoint.rotation;
        this.StartCoroutine(this.make_false());
    }
    
    /// <summary>
    /// Sent by the trigger zones; like the inputs set above, these reach the wheels at the next
    /// Update.
    /// </summary>
    public virtual void Turn(int steer)
    {
        this.SteerInput = steer;
    }
    
    public virtual void Speed(int motor)
    {
        this.mototrInput = motor;
    }
    
    public virtual void StopNow()
    {
        this.mototrInput = -1;
    }
    
    public virtual void Win()
    {
        // Plays the first clip in Acts on the Anim object and drops torque to 15.
        this.Anim.animation.Play(this.Acts[0]);
        this.Torque = 15;
    }
    
    public virtual IEnumerator make_false()
    {
        yield return new UnityEngine.WaitForSeconds(1f);
        this.flag = false;
    }
}
