using UnityEngine;

//This a helper use to monitor fps, it can call specific method on framerate

public class FpsHelper : MonoBehaviour { 

    /// <summary>
    /// Receives one callback per measuring interval, depending on the average fps: below 10, below
    /// 30, or 30 and above.
    /// </summary>
    public interface  IFpsListener{
        void onLowFramerate();
        
        void onMediumFramerate();
        
        void onFullFramerate();
    }
    public static IFpsListener iFpsListener=null;
    
    Rect rect;
    float X,Y,width,height;
    /// <summary>
    /// Measures over half-second intervals, so the label and the callbacks update twice a second.
    /// </summary>
    float updateInterval = 0.5f;
    float fps;
    float accum; // FPS accumulated over the interval
    int  frames; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    string format;

    public bool show=false;
    public GUIStyle fpsLabelStyle;


    void Start()
    {
        timeleft = updateInterval;
        //positionnement relatif aux résolution de l’écran
        X=Screen.width*0.025f;
        Y=Screen.height*0.5f;
        width=Screen.width*0.35f;
        height=Screen.height*0.15f;
        rect = new Rect(X,Y,width,height);
    }

    /// <summary>
    /// Before the first interval ends, format is still null, so the label is empty.
    /// </summary>
    void OnGUI()
    {
        if(show){
            GUI.Label(rect,format,fpsLabelStyle);
        }
    }
    
    void Update()
    {
        //only in monitoring mode
        if(show){
            timeleft -= Time.deltaTime;
            // Sums each frame's rate scaled by timeScale, so a paused game, with timeScale at 0,
            // reads as 0 FPS and triggers the low-rate callback.
            accum += Time.timeScale/Time.deltaTime;
            ++frames;
            // Interval ended - update GUI text and start new interval
            if( timeleft <= 0.0 )
            {
                // The average of frame rates over the interval, not frames divided by elapsed
                // time.
                fps = (accum/frames);
                format = System.String.Format("{0:F2} FPS",fps);
                //handle callback if needed
                if(iFpsListener!=null){
                    // Measuring and callbacks happen only while show is true.
                    if(fps<10){
                        iFpsListener.onLowFramerate();
                    }else if(fps<30){
                        iFpsListener.onMediumFramerate();
                    }else{
                        iFpsListener.onFullFramerate();
                    }
                }
                timeleft = updateInterval;
                accum = 0.0F;
                frames = 0;
            }
        }
        
    }
}
