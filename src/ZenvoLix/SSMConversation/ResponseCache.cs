/*
 * Caches one command result per command string and returns it until its lifetime elapses, and only
 * while the full command still matches.
 */
using System;
using System.Collections.Generic;

namespace ZenvoLix.SSMConversation
	{
	internal class CachedResponse
		{
		public readonly Command FullCommand;
		public readonly ConverseResult ConvRes;
		public readonly int LifeTimeMs;
		readonly int CreateTimeTick;

		public bool IsExpired
			{
			// A lifetime of zero or less never expires; the unchecked difference keeps elapsed
			// time right when TickCount wraps past its maximum.
			get { return this.LifeTimeMs > 0 && unchecked(Environment.TickCount - this.CreateTimeTick) > this.LifeTimeMs; }
			}

		public CachedResponse(Command fullCommand, ConverseResult convRes, int lifeTimeMs)
			{
			this.FullCommand = fullCommand;
			this.ConvRes = convRes;
			this.LifeTimeMs = lifeTimeMs;
			this.CreateTimeTick = Environment.TickCount;
			}
		} // class

	internal class ResponseCache
		{
		public ConverseResult? Get(Command command)
			{
			if(!Dict.ContainsKey(command.Cmd))
				return null;
			
			CachedResponse cachedResp = Dict[command.Cmd];
			
			// A stale or mismatched entry is not removed here; it stays until Put overwrites that
			// key or Clear runs.
			if(cachedResp.IsExpired || !command.Eq(cachedResp.FullCommand))
				return null;
			
			return cachedResp.ConvRes;
			}

		public void Put(Command command, ConverseResult convRes, int lifeTimeMs)
			{
			// Overwrites any earlier entry for the same command string and restarts its lifetime.
			Dict[command.Cmd] = new CachedResponse(command, convRes, lifeTimeMs);
			}

		public void Clear()
			{
			Dict.Clear();
			}

		readonly Dictionary<string, CachedResponse> Dict = new Dictionary<string, CachedResponse>();
		} // class
	}
