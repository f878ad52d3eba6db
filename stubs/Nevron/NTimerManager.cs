// Stand-in for the outside Nevron.Utility library's timer manager: runs timers for callback
// objects through Windows Forms timers (the controls library's NTimer), each known by its owner,
// a code and a tag, and calls the owner's OnTimerTick with the ticking timer as sender.
using System;
using System.Collections.Generic;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Utility
{
	public interface INTimerCallBack
	{
		void OnTimerTick(object sender, EventArgs e);
	}

	public sealed class NTimerManager
	{
		public static readonly NTimerManager Instance = new NTimerManager();

		NTimerManager()
		{
			m_Timers = new List<NTimer>();
		}

		/// <summary>
		/// Starts (or restarts) the owner's timer of this code and tag, ticking every interval
		/// milliseconds until stopped.
		/// </summary>
		public void StartTimer(INTimerCallBack owner, int interval, int code, object tag)
		{
			StopTimer(owner, code, tag);

			NTimer timer = new NTimer(owner, code, tag);
			timer.Interval = Math.Max(1, interval);
			timer.Tick += OnTick;
			m_Timers.Add(timer);
			timer.Start();
		}

		public void StopTimer(INTimerCallBack owner, int code, object tag)
		{
			Stop(delegate(NTimer t) { return t.m_Owner == owner && t.Code == code && Equals(t.Tag, tag); });
		}

		public void StopAll(INTimerCallBack owner)
		{
			Stop(delegate(NTimer t) { return t.m_Owner == owner; });
		}

		void Stop(Predicate<NTimer> match)
		{
			foreach (NTimer timer in m_Timers.FindAll(match))
			{
				m_Timers.Remove(timer);
				timer.Stop();
				timer.Tick -= OnTick;
				timer.Dispose();
			}
		}

		void OnTick(object sender, EventArgs e)
		{
			NTimer timer = (NTimer)sender;
			timer.m_Owner.OnTimerTick(timer, e);
		}

		readonly List<NTimer> m_Timers;
	}
}
