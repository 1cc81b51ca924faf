/*
 * Declares a contract for a disposable speech player that takes TTSEntry items through Enqueue,
 * has a Flush step and raises Failed with an Exception. Alongside it sits a static holder of 53
 * read-only byte arrays.
 */
using System;
using Pellaren.EEW.TTS;

namespace Playback;

/// <summary>
/// Because the interface extends IDisposable, every implementer must also provide Dispose, and
/// whoever creates a player should dispose it when done.
/// </summary>
public interface ISpeechPlayer : IDisposable {
	/// <summary>
	/// Errors reach subscribers as an EventHandler&lt;Exception&gt;, so the exception itself is the
	/// event argument.
	/// </summary>
	event EventHandler<Exception> Failed;
	/// <summary>
	/// Takes one TTSEntry per call and returns nothing, so a caller gets no result back from
	/// enqueueing.
	/// </summary>
	void Enqueue(TTSEntry entry);
	/// <summary>
	/// Takes no arguments and returns nothing. What happens to entries already passed to Enqueue is
	/// left to each implementation.
	/// </summary>
	void Flush();
}

/// <summary>
/// As a static class it has no instances, so its fields are shared process-wide. Being readonly,
/// they can be assigned only during type initialization.
/// </summary>
public static class ChunkTable {
	public static readonly byte[] Chunk01;
	public static readonly byte[] Chunk02;
	public static readonly byte[] Chunk03;
	public static readonly byte[] Chunk04;
	public static readonly byte[] Chunk05;
	public static readonly byte[] Chunk06;
	public static readonly byte[] Chunk07;
	public static readonly byte[] Chunk08;
	public static readonly byte[] Chunk09;
	public static readonly byte[] Chunk10;
	public static readonly byte[] Chunk11;
	public static readonly byte[] Chunk12;
	public static readonly byte[] Chunk13;
	public static readonly byte[] Chunk14;
	public static readonly byte[] Chunk15;
	public static readonly byte[] Chunk16;
	public static readonly byte[] Chunk17;
	public static readonly byte[] Chunk18;
	public static readonly byte[] Chunk19;
	public static readonly byte[] Chunk20;
	public static readonly byte[] Chunk21;
	public static readonly byte[] Chunk22;
	public static readonly byte[] Chunk23;
	public static readonly byte[] Chunk24;
	public static readonly byte[] Chunk25;
	public static readonly byte[] Chunk26;
	public static readonly byte[] Chunk27;
	public static readonly byte[] Chunk28;
	public static readonly byte[] Chunk29;
	public static readonly byte[] Chunk30;
	public static readonly byte[] Chunk31;
	public static readonly byte[] Chunk32;
	public static readonly byte[] Chunk33;
	public static readonly byte[] Chunk34;
	public static readonly byte[] Chunk35;
	public static readonly byte[] Chunk36;
	public static readonly byte[] Chunk37;
	public static readonly byte[] Chunk38;
	public static readonly byte[] Chunk39;
	public static readonly byte[] Chunk40;
	public static readonly byte[] Chunk41;
	public static readonly byte[] Chunk42;
	public static readonly byte[] Chunk43;
	public static readonly byte[] Chunk44;
	public static readonly byte[] Chunk45;
	public static readonly byte[] Chunk46;
	public static readonly byte[] Chunk47;
	public static readonly byte[] Chunk48;
	public static readonly byte[] Chunk49;
	public static readonly byte[] Chunk50;
	public static readonly byte[] Chunk51;
	public static readonly byte[] Chunk52;
	/// <summary>
	/// Last of the numbered fields, which run from Chunk01 through Chunk53 with no gaps.
	/// </summary>
	public static readonly byte[] Chunk53;
}
