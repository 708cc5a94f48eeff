// Stand-in for the Unity engine's built-in components and attributes (UnityEngine): audio, animator,
// camera, canvas group, 2D physics bodies (no simulation: the host delivers collisions with
// SendMessage), the Android Java bridge (logs each call) and the Social sign-in service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, S, T, F4 }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

	public sealed class AudioSource : Behaviour
	{
		public bool mute;
		/// <summary>
		/// Only logs: no sound plays and mute is not read, unlike Unity's AudioSource.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + clip.name); }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only logs: no state machine runs, so no transition or animation event follows, unlike
		/// Unity's Animator.
		/// </summary>
		public void SetTrigger(string name) { Debug.Log("Animator " + gameObject.name + " SetTrigger " + name); }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			// The camera's enabled flag is not checked here, whereas Unity's Camera.main takes
			// only an enabled camera tagged MainCamera.
			get { return Host.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public sealed class CanvasGroup : Behaviour { public float alpha = 1f; }
	public sealed class SpriteRenderer : Component { }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
	}

	public class Collider2D : Behaviour { }
	public sealed class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public Collision2D(Collider2D collider) { this.collider = collider; }
		public Collider2D collider { get; }
	}

	public sealed class HingeJoint2D : Behaviour
	{
		public float jointAngle;
		public Rigidbody2D connectedBody;
	}

	/// <summary>The device's Java side: each call is logged.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("Java new " + className); }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("Java " + className + "." + fieldName);
			// Any field type other than AndroidJavaObject gives its default value here, where
			// Unity reads the Java field.
			return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(className + "." + fieldName) : default(FieldType);
		}
		public void CallStatic(string methodName, params object[] args) { Debug.Log("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

	/// <summary>Sign-in stand-in: the local user signs in; scores are kept per board.</summary>
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}
		static readonly LocalUser user = new LocalUser();
		/// <summary>The last score reported to each board.</summary>
		public static Dictionary<string, long> Scores = new Dictionary<string, long>();
		public static SocialPlatforms.ILocalUser localUser { get { return user; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Scores[board] = score; callback(true); }
		public static void ShowLeaderboardUI() { Debug.Log("Leaderboard: " + string.Join(", ", Scores.Select(s => s.Key + "=" + s.Value))); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
	public class GameCenterPlatform { }
}
