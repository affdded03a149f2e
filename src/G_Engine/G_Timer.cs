/*
 * Runs a callback once after a delay in seconds, passing along an optional argument given at
 * scheduling time. Each ExecuteAfterSeconds overload starts the matching Execute coroutine on the
 * G_App singleton, so the wait is tied to that object: if it is disabled or destroyed, the
 * callback never runs. Execute waits with WaitForSeconds, which follows scaled time
 * (Time.timeScale), and then calls the delegate unless it is null. To cancel, pass the returned
 * Coroutine to StopCoroutine on the same G_App instance.
 */
using System.Collections;
using UnityEngine;

namespace G_Engine
{
	public class G_Timer
	{
		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithVoid callfuncVoid)
		{
			// Execute is public, so the same wait-then-call routine can also be started on any
			// other MonoBehaviour to tie it to that object's lifetime instead.
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncVoid));
		}

		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithInt callfuncInt, int param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncInt, param));
		}

		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithDouble callfuncDouble, double param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncDouble, param));	
		}

		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithFloat callfuncFloat, float param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncFloat, param));	
		}

		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithString callfuncString, string param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncString, param));	
		}

		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithBool callfuncBool, bool param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncBool, param));	
		}

		/// <summary>
		/// With only UnityEngine imported here, Object means UnityEngine.Object, so plain C#
		/// objects must use the params overload.
		/// </summary>
		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithObject callfuncObject, Object param)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncObject, param));	
		}
			
		/// <summary>
		/// The callback gets the array itself, not spread arguments: ExecuteAfterSeconds(2f, f, 1,
		/// "a") calls f(new object[]{1, "a"}) after two seconds.
		/// </summary>
		public static Coroutine ExecuteAfterSeconds (float seconds, G_VoidDelegate.WithParamList callfuncParamList, params object[] paramList)
		{
			return G_MonoSingleton<G_App>.Instance ().StartCoroutine (Execute (seconds, callfuncParamList, paramList));	
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithVoid callfuncVoid)
		{
			yield return new WaitForSeconds (seconds);
			// The delegate is checked only after the wait, so a null callback simply makes the
			// coroutine end silently.
			if (null != callfuncVoid)
				callfuncVoid ();
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithInt callfuncInt, int param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncInt)
				callfuncInt (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithDouble callfuncDouble, double param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncDouble)
				callfuncDouble (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithFloat callfuncFloat, float param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncFloat)
				callfuncFloat (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithString callfuncString, string param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncString)
				callfuncString (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithBool callfuncBool, bool param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncBool)
				callfuncBool (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithObject callfuncObject, Object param)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncObject)
				callfuncObject (param);
		}

		public static IEnumerator Execute (float seconds, G_VoidDelegate.WithParamList callfuncParamList, params object[] paramList)
		{
			yield return new WaitForSeconds (seconds);
			if (null != callfuncParamList)
				callfuncParamList (paramList);
		}
	}
}
