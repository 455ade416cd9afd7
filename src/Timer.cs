using UnityEngine;


/// <summary>
/// Elapsed seconds are Time.timeSinceLevelLoad minus start, minus the total time spent paused.
/// </summary>
public class Timer: MonoBehaviour
{
    private double start = -1;
    
    private bool isStarted = false;
    private bool isPaused  = false;
    
    private double startTime = -1;
    
    private float timeDelay;
    
    private double seconds = -1;
    
    private double start_paused_seconds = -1;
    private double paused_seconds       = -1;
    
    /// <summary>
    /// reset leaves isStarted false; Start sets it to true.
    /// </summary>
    public void reset(){
        isStarted = false;
        start_paused_seconds = 0;
        paused_seconds = 0;
        isPaused =false;
        start = Time.timeSinceLevelLoad;
        startTime = 0;  
    }
    
    public void Start()
    {
        reset();
        startTime = 0;  
        start = Time.timeSinceLevelLoad;
        isStarted = true;
        isPaused =false;
    }
   
    public void pause(){
        start_paused_seconds = Time.timeSinceLevelLoad;
        
        isPaused =true;
        
    }
    public void resume(){
        isPaused = false;
        // Meant to follow pause. After reset, start_paused_seconds is 0, so calling resume alone
        // adds the whole time since level load.
        paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
            
    }
    
    public void SetTimeDuration(float t){
        timeDelay = t;
    }
    
    /// <summary>
    /// Moving start later shrinks the elapsed time. At 10 s with start 2, Increment(5) gives 3. If
    /// start passes the current time, the timer resets.
    /// </summary>
    public void Increment(float t){
        start = start + t;
        
        if(start > Time.timeSinceLevelLoad){
            reset();
        }
        
    }
    /// <summary>
    /// Moving start earlier grows the elapsed time. If start drops below zero, the timer resets.
    /// </summary>
    public void Decrement(float t){
        start = start - t;
        
        if(start < 0){
            reset();
        }
        
    }
    
    
    // return difference in seconds of game timestamp (time elapsed since level load) and the timer's reference start-time
    // pausing the timer will have the effect of adding the total duration during which timer was paused to the original reference start-time, so the net difference would appear smaller
	public int GetElapsedTime(){
        if(!isPaused){
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds; 
        }
        
        // While paused, this returns the last value computed before pausing, or -1 if none was
        // ever computed.
        return (int)seconds;
    }
    
    public float GetElapsedSeconds(){
        if(!isPaused){
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
            return (float)seconds; 
        }
        
        return (float)seconds;
    }
    
    
    /// <summary>
    /// Each true moves startTime to the current reading, so the next true needs another timeDelay
    /// seconds. With timeDelay 0, every unpaused call returns true.
    /// </summary>
    public bool Toggle(){
        
        if(!isPaused){
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
        
            if(seconds - startTime >= timeDelay){
                startTime = seconds;
                return true;
            }
        
            return false;
        }
        
        return false;
    }
}
