/*
 * Runs a rain cycle on the attached particle system and drives the countdown label tagged
 * RainTimer. The first rain comes after 61 seconds and lasts 27 to 60 seconds. Each later dry
 * spell is a random whole number of minutes plus one second. CloudManager is told when rain starts
 * and stops. PauseRain and UnPauseRain shift the dry-spell start by the paused time so the
 * countdown resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rain : MonoBehaviour
{
    private ParticleSystem rain;
    float rainTimer;
    float lastRain;
    bool rainStarted;
    float rainStart;
    float rainDuration;
    float countdown;
    Text text;
    float TimeAtPause;
    bool wasRaining;

    public bool Raining
    {
        get
        {
            return rainStarted;
        }
    }
    void Start()
    {
        rain = GetComponent<ParticleSystem>();
        text = GameObject.FindGameObjectWithTag("RainTimer").GetComponent<Text>();
        rainTimer = 61f;
        lastRain = Time.time;
        rain.enableEmission = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - lastRain >= rainTimer)
        {
            if (!rainStarted)
            {
                rainStart = Time.time;
                rainDuration = Random.Range(27f, 60f);
                rain.enableEmission = true;
                text.color = Color.red;
                text.text = "RAIN";
                rainStarted = true;
                FindObjectOfType<CloudManager>().ChangeOfWeather(true);
            }

            // Checked every frame once the timer has run out, so rain continues until its drawn
            // duration passes.
            if (Time.time - rainStart >= rainDuration)
            {
                rain.enableEmission = false;
                rainStarted = false;
                // The integer Random.Range gives 3 to 9 minutes, so the gap is 181 to 541 seconds.
                rainTimer = Random.Range(3, 10) * 60 + 1;
                lastRain = Time.time;
                FindObjectOfType<CloudManager>().ChangeOfWeather(false);
            }
        }
        else
        {
            Color32 color = new Color32(127, 191, 0, 255);
            text.color = color;
            // Example: 75.4 seconds left shows as "01:15".
            countdown = rainTimer - (Time.time - lastRain);
            string minutes = Mathf.Floor(countdown / 60).ToString("00");
            string seconds = Mathf.Floor(countdown % 60).ToString("00");
            text.text = minutes + ":" + seconds;
        }
    }

    public void PauseRain()
    {
        rain.Pause();
        TimeAtPause = Time.time;
    }

    public void UnPauseRain()
    {
        rain.Play();
        float timePaused = Time.time - TimeAtPause;
        // Example: with lastRain at 10 and a pause from 50 to 70, lastRain becomes 30, so the
        // remaining countdown is unchanged.
        lastRain = lastRain + timePaused;
    }

}
