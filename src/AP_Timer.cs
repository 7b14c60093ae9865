using UnityEngine;

public class AP_Timer {

    float sTime, eTime;
    bool isRunning;

    public AP_Timer()
    {
        
    }
    
    //returns time from start to now or time between start and timer end
    public float Elapsed()
    {
        // Uses scaled game time, so pausing via timeScale also pauses this. If the timer was never
        // started or stopped, both times are zero and this returns 0.
        if(isRunning)
        {
            return Time.time - sTime;
        }
        else
        {
            return eTime - sTime;
        }        
    }
    
    //starts timer
    public void Start()
    {
        sTime = Time.time;
        isRunning = true;
    }
    
    //stops timer
    public void Stop()
    {
        eTime = Time.time;
        isRunning = false;
    }
    
    public bool IsRunning
    {
        get
        {
            return isRunning;
        }
    }
    
}
