/*
 * Yield instruction that waits some seconds of scaled game time, rechecked each frame, and ends
 * early once funcSkip returns true.
 */
using UnityEngine;

/// <summary>
/// WaitForSeconds と同じだが、funcSkip が true を返すと途中で終わる
/// </summary>
public class SkippableWaitForSeconds : CustomYieldInstruction
{
	private float m_fEndTime;
	private System.Func<bool> m_funcSkip;

	public SkippableWaitForSeconds(float fSeconds, System.Func<bool> funcSkip)
	{
		// Example: created at Time.time 10 with 3 seconds, it waits until 13 unless skipped.
		m_fEndTime = Time.time + fSeconds;
		m_funcSkip = funcSkip;
	}

	public override bool keepWaiting
	{
		get { return Time.time < m_fEndTime && !m_funcSkip(); }
	}
}
