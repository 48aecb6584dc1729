/*
 * Plays a particle effect described by an XML definition held in a TextAsset. Each particle is
 * simulated on the CPU, and the result is written into the Unity ParticleSystem on the same
 * GameObject, which acts only as the renderer and supplies the live-particle count. Initialize
 * parses the XML, sizes two parallel slot arrays to maxParticles, and sets the engine's lifetime
 * and emission rate. Restart re-seeds every slot and restarts the engine. LateUpdate advances each
 * live slot by gravity or radial rules and copies the result back. Update reinitialises when the
 * source or loop flag changes, and handles stopping and looping for effects with a finite
 * duration.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Xml;
using UnityEngine;

/// <summary>
/// Simulation state for one slot. InitParticle sets the current values together with per-second
/// deltas, so scale, rotation and colour move linearly toward their end values over totalTime
/// seconds.
/// </summary>
public class CyradorPdParticle
{
	public bool active;
	public float x;
	public float y;
	public float scale;
	public float rotation;	
	public Color color;
	
	public float currentTime;
	public float totalTime;
	public float startX;
	public float startY;
	public float velocityX;
	public float velocityY;
	public float radialAcceleration;
	public float tangentialAcceleration;
	public float emitRadius;
	public float emitRadiusDelta;
	public float emitRotation;
	public float emitRotationDelta;
	public float rotationDelta;
    public float scaleDelta;
	public Color colorDelta = Color.white;

	public CyradorPdParticle()
	{
		Reset();
	}
	
	/// <summary>
	/// The position, colour, scale, rotation and times are cleared, but velocities, accelerations
	/// and deltas are left alone because InitParticle overwrites them. totalTime becomes 1, so a
	/// freshly reset slot is not seen as expired.
	/// </summary>
	public void Reset()
	{
		startX = 0f;
		startY = 0f;
		active = false;
		x = 0f;
		y = 0f;
        scale = 0f;
		rotation = 0f;
		color = Color.black;
		currentTime = 0f;
		totalTime = 1f;
	}
}

/// <summary>
/// With this attribute, OnEnable, Update and LateUpdate also run in the editor, so the effect
/// previews without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class CyradorPdParticleSystem : MonoBehaviour 
{
	private const byte EMITTER_TYPE_GRAVITY = 0;
	private const byte EMITTER_TYPE_RADIAL = 1;

	private const int DEFAULT_TEXTURE_WIDTH = 64;
	private const float STEP_TIME = 1f / 60f; // 0.016666668f

	public TextAsset source;
    public bool loop = false;

    /// <summary>
    /// Measured in milliseconds, and compared against loopCounter, which Update accumulates in
    /// milliseconds.
    /// </summary>
    public int loopDelay = 1000;
    private bool initialized = false;
    /// <summary>
    /// Stays false until the first Update of a finite-duration effect records the loop flag. That
    /// first observation does not trigger a restart.
    /// </summary>
    private bool oldLoopSet = false;
    private bool oldLoop;
    /// <summary>
    /// Name of the source last read by Initialize; empty while none has been read, so a source
    /// assigned later is picked up and initialised in Update.
    /// </summary>
    private string oldSourceName = String.Empty;
    private float loopCounter = 0;

    /// <summary>
    /// InitParticle divides sizes by this width. For example, a size of 64 with width 64 gives
    /// scale 1, which LateUpdate draws at size 50.
    /// </summary>
    private int textureWidth = DEFAULT_TEXTURE_WIDTH;
    

	// global
    public float scale = 1.0f;
	/// <summary>
	/// Set when the yCoordFlipped value is "0", and LateUpdate then negates y.
	/// </summary>
	bool mFlipVertical;

	int mEmitterType;	
	float mEmitterXVariance;
	float mEmitterYVariance;
	
	float mDuration;
	
	int mMaxNumParticles;
	
	float mLifespan;
	float mLifespanVariance;
	
	float mStartSize;
	float mStartSizeVariance;

	float mEndSize;
	float mEndSizeVariance;

	float mEmitAngle;
	float mEmitAngleVariance;
	
	float mStartRotation;
	float mStartRotationVariance;

	float mEndRotation;
	float mEndRotationVariance;

	float mSpeed;
	float mSpeedVariance;
	
	float mGravityX;
	float mGravityY;	 
	float mRadialAcceleration;
	float mRadialAccelerationVariance;
	float mTangentialAcceleration;
	float mTangentialAccelerationVariance;
	
	float mMaxRadius;
	float mMaxRadiusVariance;
	float mMinRadius;
	float mMinRadiusVariance;

	float mRotatePerSecond;
	float mRotatePerSecondVariance;
	
	Color mStartColor;
    Color mStartColorVariance;
    Color mEndColor;
    Color mEndColorVariance;

    int mBlendFuncSource;
    int mBlendFuncDestination;

	/// <summary>
	/// Both arrays are indexed together, so engine particle i is always drawn from the state in
	/// iParticles[i].
	/// </summary>
	ParticleSystem.Particle[]	uParticles;
	CyradorPdParticle[]			iParticles;

	void Start () 
	{
	}
	
	public void Initialize()
	{
        // This is a global Time setting, so the 0.1 s cap on frame delta applies to the whole
        // game, not just this component.
        Time.maximumDeltaTime = 0.1f;

        // Requires a ParticleSystem on the same GameObject; here and in every other GetComponent
        // call, none is checked for null.
        this.gameObject.GetComponent<ParticleSystem>().hideFlags = HideFlags.HideInInspector;

		textureWidth = DEFAULT_TEXTURE_WIDTH;

		// Parsing runs under the invariant culture so values such as "0.5" parse with a dot on any
		// device locale. The finally block restores the caller's culture even if Parse throws.
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		try
		{
			Parse();
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
		// Recording the name keeps Update from treating the same asset as newly assigned and
		// reinitialising again.
		oldSourceName = (source != null) ? source.name : String.Empty;

	    // The arrays are rebuilt on every Initialize. Any slot state from before is therefore
	    // discarded, and Restart must follow before LateUpdate uses them.
	    uParticles = new ParticleSystem.Particle[mMaxNumParticles];
		iParticles = new CyradorPdParticle[mMaxNumParticles];
		
		for (int i = 0; i < mMaxNumParticles; i++)
		{
			iParticles[i] = new CyradorPdParticle();
		}

        this.GetComponent<ParticleSystem>().startLifetime = mLifespan;
        // The rate is chosen so that roughly maxParticles are alive at once. For example, 100
        // particles with a 2 s lifespan gives 50 per second.
        this.GetComponent<ParticleSystem>().emissionRate = mMaxNumParticles / mLifespan;
	}

    void OnEnable()
    {
        // The guard makes only the first enable parse and restart. Later disable and enable cycles
        // keep the current state.
        if (!initialized)
        {
            initialized = true;
            Initialize();
            Restart();
        }
    }	

	void Update()
	{
        // A newly assigned or different source asset is reparsed and restarted. The method returns
        // so that duration and loop handling resume on the next frame.
        if (source != null && source.name != oldSourceName)
        {
            if (oldSourceName.Length > 0)
            {
                oldSourceName = source.name;
                Initialize();
                Restart();
                return;
            }
            else
            {
                oldSourceName = source.name;
                Initialize();
                Restart();
                return;
            }
        }

        // A duration of zero or less means an endless emitter. It keeps emitting, and neither
        // stopping nor looping applies.
        if (mDuration > 0)
        {
            if (oldLoopSet)
            {
                // Toggling loop at runtime restarts the effect from the beginning.
                if (loop != oldLoop)
                {
                    oldLoop = loop;
                    Initialize();
                    Restart();
                    return;
                }
            }
            else
            {
                oldLoopSet = true;
                oldLoop = loop;
            }

            // Once engine time passes the duration, emission is switched off and existing
            // particles live out their time. loopCounter is cleared only at that moment.
            if (this.GetComponent<ParticleSystem>().time > mDuration)
            {
                if (this.GetComponent<ParticleSystem>().enableEmission)
                {
                    this.GetComponent<ParticleSystem>().enableEmission = false;
                    if (loop)
                    {
                        loopCounter = 0;
                    }
                }
            }

            // The counter adds the fixed step once per Update, not the real frame time. With a
            // step of 0.02 s it grows about 20 per frame, so the default 1000 ms delay restarts
            // after roughly 50 Updates.
            if (loop && !this.GetComponent<ParticleSystem>().enableEmission)
            {
                loopCounter += Time.fixedDeltaTime * 1000;
                if (loopCounter > loopDelay)
                {
                    Restart();
                }
            }
        }
	}

    /// <summary>
    /// Requires Initialize to have built the arrays. Every slot is re-seeded first, and then Clear
    /// and a zeroed time give the engine an empty particle set and a fresh duration window.
    /// </summary>
    public void Restart()
    {
        for (int i = 0; i < mMaxNumParticles; i++)
        {
            iParticles[i].Reset();
            InitParticle(iParticles[i]);
        }

        this.GetComponent<ParticleSystem>().Stop();
        this.GetComponent<ParticleSystem>().Clear();
        this.GetComponent<ParticleSystem>().time = 0.0f;
        this.GetComponent<ParticleSystem>().enableEmission = true;
        this.GetComponent<ParticleSystem>().Play();
    }	

	
	/// <summary>
	/// Runs after the engine's own update. Only the first len slots are advanced, where len is how
	/// many particles the engine reports alive.
	/// </summary>
	private void LateUpdate()
	{
        int i = 0;
        int len = this.GetComponent<ParticleSystem>().GetParticles(uParticles);
        // Every frame advances by the fixed step whatever the real frame time, so simulation speed
        // follows frame count.
        float passedTime = Time.fixedDeltaTime;

        for (; i < len; i++)
        {
            int idx = i;
            CyradorPdParticle iparicle = iParticles[idx];
			
            UpdateParticle(iparicle, passedTime);
            // Only the gravity expiry path that returns early leaves a slot inactive with zero
            // time. Every other path sets active and adds passedTime.
            if (iparicle.active == false && iparicle.currentTime == 0f)
            {
                uParticles[idx].size = 0f;
            }
            else
            {
                // z is always 0.
                uParticles[idx].position = new Vector3(iparicle.x, mFlipVertical ? -iparicle.y : iparicle.y, 0f);
                uParticles[idx].rotation = iparicle.rotation;
                uParticles[idx].color = iparicle.color;
                uParticles[idx].size = iparicle.scale * 50;
                // Negative scale is clamped so a shrunken particle draws at zero size rather than
                // a negative one.
                if (uParticles[idx].size < 0) uParticles[idx].size = 0;
            }
        }

        this.GetComponent<ParticleSystem>().SetParticles(uParticles, len);			
	}

	/// <summary>
	/// Once the emitter-specific motion is done, scale, rotation and colour each advance by their
	/// delta times passedTime. Each reaches its end value when currentTime reaches totalTime.
	/// </summary>
	void UpdateParticle( CyradorPdParticle particle, float passedTime )
	{
		// On expiry, gravity returns after the reset, so the slot is drawn hidden this frame;
		// radial falls through and is simulated in the same frame once re-seeded. New values are
		// seeded only for endless emitters; otherwise totalTime 0 keeps the spent slot expired and
		// hidden until Restart.
		if (particle.currentTime >= particle.totalTime)
		{
			switch (mEmitterType)
			{
			case EMITTER_TYPE_GRAVITY:
			// Any emitterType other than 1 is simulated as gravity.
			default:
				particle.Reset();
                if (mDuration <= 0)
                {
                    InitParticle(particle);
                }
                else
                {
                    particle.totalTime = 0f;
                }
				return;
			case EMITTER_TYPE_RADIAL:
				particle.Reset();
                if (mDuration <= 0)
                {
                    InitParticle(particle);
                }
                else
                {
                    particle.totalTime = 0f;
                    return;
                }
				// For an endless radial emitter, the re-seeded slot falls through and moves in the
				// same frame.
				break;
			}
		}
		
		if (particle.active == false)
		{
			particle.active = true;
		}
		
		particle.currentTime += passedTime;
		switch (mEmitterType)
		{
		case EMITTER_TYPE_GRAVITY:
		default:

            // startX and startY stay 0 after Reset because InitParticle never sets them. Radial
            // direction is therefore measured from the emitter origin.
            float distanceX = particle.x - particle.startX;
            float distanceY = particle.y - particle.startY;
            float distanceScalar = Mathf.Sqrt(distanceX * distanceX + distanceY * distanceY);
            // The floor avoids dividing by zero. At the origin the offset is (0,0), so the
            // direction is zero and no radial or tangential push is applied.
            if (distanceScalar < 0.01f) distanceScalar = 0.01f;
				
            float radialX = distanceX / distanceScalar;
            float radialY = distanceY / distanceScalar;
            float tangentialX = radialX;
            float tangentialY = radialY;
            
            radialX *= particle.radialAcceleration;
            radialY *= particle.radialAcceleration;
            
            // The tangent is the radial unit vector turned 90° counter-clockwise, (x,y) becoming
            // (-y,x). For example, a radial of (1,0) gives a tangent of (0,1) times the tangential
            // acceleration.
            float t = tangentialX;
            tangentialX = -tangentialY * particle.tangentialAcceleration;
            tangentialY = t * particle.tangentialAcceleration;
				
            // Velocity is updated before position, so the position step already uses this frame's
            // velocity.
            particle.velocityX += passedTime * (mGravityX + radialX + tangentialX);
            particle.velocityY += passedTime * (mGravityY + radialY + tangentialY);
            particle.x += particle.velocityX * passedTime;
            particle.y += particle.velocityY * passedTime;

			break;
		case EMITTER_TYPE_RADIAL:

            // The angle grows and the radius shrinks each step. The negated cosine and sine place
            // the particle opposite the angle: rotation 0 with radius 100 gives (-100, 0).
            particle.emitRotation += particle.emitRotationDelta * passedTime;
            particle.emitRadius -= particle.emitRadiusDelta * passedTime;

            particle.x = -Mathf.Cos(particle.emitRotation) * particle.emitRadius;
            particle.y = -Mathf.Sin(particle.emitRotation) * particle.emitRadius;

            // Pushing currentTime past totalTime makes the next UpdateParticle call expire the
            // slot.
            if (particle.emitRadius < mMinRadius)
            {
                particle.currentTime = particle.totalTime + 1;
            }

            break;
		}

        particle.scale += (particle.scaleDelta * passedTime);
        particle.rotation += (particle.rotationDelta * passedTime);
        particle.color.r += (particle.colorDelta.r * passedTime);
        particle.color.g += (particle.colorDelta.g * passedTime);
        particle.color.b += (particle.colorDelta.b * passedTime);
        particle.color.a += (particle.colorDelta.a * passedTime);
	}
	

	/// <summary>
	/// Each randomised value is its base plus the variance times a uniform draw in [-1, 1]. For
	/// example, a lifespan of 2 with variance 0.5 gives 1.5 to 2.5.
	/// </summary>
	void InitParticle( CyradorPdParticle particle )
	{
		float lifespan = mLifespan + mLifespanVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		particle.currentTime = 0f;
		// A non-positive lifespan leaves totalTime at 0, so the slot expires on its next update.
		// The early return also skips every division by lifespan below.
		particle.totalTime = (lifespan <= 0f) ? 0f : lifespan;
		
		if (lifespan <= 0f)
		{
			return;
		}

		particle.x = mEmitterXVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		particle.y = mEmitterYVariance * (UnityEngine.Random.value * 2.0f - 1.0f);

		float emitAngle = mEmitAngle + mEmitAngleVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		float speed = mSpeed + mSpeedVariance * (UnityEngine.Random.value * 2.0f - 1.0f);

		particle.velocityX = speed * Mathf.Cos(emitAngle);
		particle.velocityY = speed * Mathf.Sin(emitAngle);

		particle.emitRadius = mMaxRadius + mMaxRadiusVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		// The shrink rate uses the unvaried maxRadius. With maxRadius 100 and a lifespan of 2, the
		// radius falls 50 per second, so a varied start of 120 ends near 20.
		particle.emitRadiusDelta = mMaxRadius / lifespan;
		// Drawn with its own random sample, so the radial start angle is independent of the
		// gravity emitAngle above.
		particle.emitRotation = mEmitAngle + mEmitAngleVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		particle.emitRotationDelta = mRotatePerSecond + mRotatePerSecondVariance * (UnityEngine.Random.value * 2.0f - 1.0f);

		particle.radialAcceleration = mRadialAcceleration + mRadialAccelerationVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		particle.tangentialAcceleration = mTangentialAcceleration + mTangentialAccelerationVariance * (UnityEngine.Random.value * 2.0f - 1.0f);

		float startSize = mStartSize + mStartSizeVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		float endSize = mEndSize + mEndSizeVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
        // Both sizes are floored at 0.1, so the interpolated scale stays positive within the
        // lifespan.
        if (startSize < 0.1f) startSize = 0.1f;
        if (endSize < 0.1f) endSize = 0.1f;

		// For example, startSize 32, endSize 64, lifespan 2 and width 64 give scale 0.5 and a
		// delta of 0.25 per second. Drawn size therefore grows from 25 to 50.
		particle.scale = startSize / (textureWidth);
        particle.scaleDelta = ((endSize - startSize) / lifespan) / (textureWidth);

		particle.color.r = mStartColor.r;
		particle.color.g = mStartColor.g;
		particle.color.b = mStartColor.b;
        particle.color.a = mStartColor.a;
		
		// A random draw is made only when the channel has a variance.
		if (mStartColorVariance.r != 0f)
		{
			particle.color.r += mStartColorVariance.r * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mStartColorVariance.g != 0f)
		{
			particle.color.g += mStartColorVariance.g * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mStartColorVariance.b != 0f)
		{
			particle.color.b += mStartColorVariance.b * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mStartColorVariance.a != 0f)
		{
			particle.color.a += mStartColorVariance.a * (UnityEngine.Random.value * 2.0f - 1.0f);
		}

		float endColorR = mEndColor.r;
		float endColorG = mEndColor.g;
		float endColorB = mEndColor.b;
		float endColorA = mEndColor.a;
		
		if (mEndColorVariance.r != 0f)
		{
			endColorR += mEndColorVariance.r * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mEndColorVariance.g != 0f)
		{
			endColorG += mEndColorVariance.g * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mEndColorVariance.b != 0f)
		{
			endColorB += mEndColorVariance.b * (UnityEngine.Random.value * 2.0f - 1.0f);
		}
		
		if (mEndColorVariance.a != 0f)
		{
			endColorA += mEndColorVariance.a * (UnityEngine.Random.value * 2.0f - 1.0f);
		}

		// Each delta carries the varied start colour to the varied end colour over the lifespan.
		// For example, alpha going from 1 to 0 over 2 s changes by -0.5 per second.
		particle.colorDelta.r = (endColorR - particle.color.r) / lifespan;
		particle.colorDelta.g = (endColorG - particle.color.g) / lifespan;
		particle.colorDelta.b = (endColorB - particle.color.b) / lifespan;
		particle.colorDelta.a = (endColorA - particle.color.a) / lifespan;

		float startRotation = mStartRotation + mStartRotationVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		float endRotation = mEndRotation + mEndRotationVariance * (UnityEngine.Random.value * 2.0f - 1.0f);
		
		particle.rotation = startRotation;
		// Rotation values are in radians because Parse converts the degrees read from the file.
		particle.rotationDelta = (endRotation - startRotation) / lifespan;
	}

	/// <summary>
	/// Each setting is read from the first element with that tag. A missing tag leaves the field's
	/// earlier value, whether from a previous parse or the default. Distances, speeds,
	/// accelerations and sizes are multiplied by scale, angles become radians, and a texture
	/// element must exist because its name is read without a check.
	/// </summary>
	private void Parse()
    {
        // With no source, only an error is logged, and Initialize continues with whatever settings
        // the fields already hold.
        if (source == null)
        {
            Debug.LogError("没有放入PD倒出的脚本");
            return;
        }
        string xml = source.text;
        
		XmlDocument pd = new XmlDocument();
		// With no resolver, external DTDs and entities referenced by the XML are not fetched.
		pd.XmlResolver = null;
		pd.LoadXml(xml);
		
		XmlNodeList list = pd.GetElementsByTagName("texture");
		string textureName = list[0].Attributes["name"].Value;
		list = pd.GetElementsByTagName("yCoordFlipped");
		if (list.Count > 0)
		{
			// reveted
			mFlipVertical = (list.Count > 0 && list[0].Attributes["value"].Value == "0");
		}

		list = pd.GetElementsByTagName("sourcePositionVariance");
		if (list.Count > 0)
		{
			mEmitterXVariance = Convert.ToSingle(list[0].Attributes["x"].Value) * this.scale;
		}
		
		if (list.Count > 0)
		{
			mEmitterYVariance = Convert.ToSingle(list[0].Attributes["y"].Value) * this.scale;
		}

		list = pd.GetElementsByTagName("speed");
		if (list.Count > 0)
		{
			mSpeed = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("speedVariance");
		if (list.Count > 0)
		{
			mSpeedVariance = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("particleLifeSpan");
		if (list.Count > 0)
		{
			// A lifespan tag is floored at 0.1 s, which keeps the emission-rate division in
			// Initialize finite when the tag is present.
			mLifespan = Mathf.Max(0.1f, Convert.ToSingle(list[0].Attributes["value"].Value));
		}		
		
		list = pd.GetElementsByTagName("particleLifespanVariance");
		if (list.Count > 0)
		{
			mLifespanVariance = Convert.ToSingle(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("angle");
		if (list.Count > 0) 
		{
            mEmitAngle = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("angleVariance");
		if (list.Count > 0)
		{
            mEmitAngleVariance = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("gravity");
		if (list.Count > 0)
		{
			mGravityX = Convert.ToSingle(list[0].Attributes["x"].Value) * this.scale;
		}
		
		if (list.Count > 0)
		{
			mGravityY = Convert.ToSingle(list[0].Attributes["y"].Value) * this.scale;
		}

		list = pd.GetElementsByTagName("radialAcceleration");
		if (list.Count > 0)
		{
			mRadialAcceleration = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("tangentialAcceleration");
		if (list.Count > 0)
		{
			mTangentialAcceleration = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("radialAccelVariance");
		if (list.Count > 0)
		{
			mRadialAccelerationVariance = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("tangentialAccelVariance");
		if (list.Count > 0)
		{
			mTangentialAccelerationVariance = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("startColor");
		if (list.Count > 0)
		{
			float red	= Convert.ToSingle(list[0].Attributes["red"].Value);
			float green = Convert.ToSingle(list[0].Attributes["green"].Value);
			float blue 	= Convert.ToSingle(list[0].Attributes["blue"].Value);
			float alpha = Convert.ToSingle(list[0].Attributes["alpha"].Value);

			mStartColor = new Color(red, green, blue, alpha);
		}

		list = pd.GetElementsByTagName("startColorVariance");
		if (list.Count > 0)
		{
			float red	= Convert.ToSingle(list[0].Attributes["red"].Value);
			float green = Convert.ToSingle(list[0].Attributes["green"].Value);
			float blue 	= Convert.ToSingle(list[0].Attributes["blue"].Value);
			float alpha = Convert.ToSingle(list[0].Attributes["alpha"].Value);
			
			mStartColorVariance = new Color(red, green, blue, alpha);
		}

		list = pd.GetElementsByTagName("finishColor");
		if (list.Count > 0)
		{
			float red	= Convert.ToSingle(list[0].Attributes["red"].Value);
			float green = Convert.ToSingle(list[0].Attributes["green"].Value);
			float blue 	= Convert.ToSingle(list[0].Attributes["blue"].Value);
			float alpha = Convert.ToSingle(list[0].Attributes["alpha"].Value);
			
			mEndColor = new Color(red, green, blue, alpha);
		}
		
		list = pd.GetElementsByTagName("finishColorVariance");
		if (list.Count > 0)
		{
			float red	= Convert.ToSingle(list[0].Attributes["red"].Value);
			float green = Convert.ToSingle(list[0].Attributes["green"].Value);
			float blue 	= Convert.ToSingle(list[0].Attributes["blue"].Value);
			float alpha = Convert.ToSingle(list[0].Attributes["alpha"].Value);
			
			mEndColorVariance = new Color(red, green, blue, alpha);
		}

		list = pd.GetElementsByTagName("maxParticles");
		if (list.Count > 0)
		{
			mMaxNumParticles = Convert.ToInt32(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("startParticleSize");
		if (list.Count > 0)
		{
			mStartSize = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("startParticleSizeVariance");
		if (list.Count > 0)
		{
			mStartSizeVariance = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}

		list = pd.GetElementsByTagName("finishParticleSize");
		if (list.Count > 0)
		{
			mEndSize = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		// GetElementsByTagName is case-sensitive, so the file must use this exact capitalised tag
		// name.
		list = pd.GetElementsByTagName("FinishParticleSizeVariance");
		if (list.Count > 0)
		{
			mEndSizeVariance = Convert.ToSingle(list[0].Attributes["value"].Value) * this.scale;
		}
		
		list = pd.GetElementsByTagName("duration");
		if (list.Count > 0)
		{
			mDuration = Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("emitterType");
		if (list.Count > 0)
		{
			mEmitterType = Convert.ToInt32(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("maxRadius");
		if (list.Count > 0)
		{
			// Unlike other distances, the radius values are not multiplied by scale.
			mMaxRadius = Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("maxRadiusVariance");
		if (list.Count > 0)
		{
			mMaxRadiusVariance = Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("minRadius");
		if (list.Count > 0)
		{
			mMinRadius = Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("minRadiusVariance");
		if (list.Count > 0)
		{
			mMinRadiusVariance = Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("rotatePerSecond");
		if (list.Count > 0)
		{
			mRotatePerSecond = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("rotatePerSecondVariance");
		if (list.Count > 0)
		{
			mRotatePerSecondVariance = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("blendFuncSource");
		if (list.Count > 0)
		{
			mBlendFuncSource = Convert.ToInt32(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("blendFuncDestination");
		if (list.Count > 0)
		{
			mBlendFuncDestination = Convert.ToInt32(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("rotationStart");
		if (list.Count > 0)
		{
			mStartRotation = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}
		
		list = pd.GetElementsByTagName("rotationStartVariance");
		if (list.Count > 0)
		{
			mStartRotationVariance = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("rotationEnd");
		if (list.Count > 0)
		{
			mEndRotation = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}

		list = pd.GetElementsByTagName("rotationEndVariance");
		if (list.Count > 0)
		{
			mEndRotationVariance = Mathf.Deg2Rad * Convert.ToSingle(list[0].Attributes["value"].Value);
		}
	}
}
