/*
 * Tests the change-events module, where each listener belongs to a group and is told of the change
 * types made to it that it has not yet seen. The command test prints, frame by frame, which
 * listener was told what. The other two tests build a host construct, tick it and destroy it at
 * the end. One checks how a listener's return value brings further calls, the other what a removal
 * from an empty group does.
 */
using System.Collections.Generic;
using Example.Host;
using SeltaVel.Common.ChangeEvents;
using SeltaVel.Common.ChangeEvents.Listeners;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ChangeEventsTests
	{
		[Fact]
		public void ChangeEventsCommandTellsEachListenerOfTheChangesItHasNotSeen()
		{
			// Listeners 0 to 5 come from the arguments before --, in order, so 5 is the group-7
			// listener that --remove takes out.
			string output = Run.Example("change-events", "3", "3:second", "3:delayed", "-1", "5", "7", "--", "PermanentAdd@3", "TemporaryRemove@3", "--remove", "5");
			string all = "PermanentAdd, PermanentRemove, TemporaryAdd, TemporaryRemove";
			// On the first frame each group-3 listener hears all four change types, and the
			// delayed one is listed before the second one.
			Assert.Contains($"frame 1, after adding the listeners:\n  listener 0 (group 3, first) told {all}\n  listener 2 (group 3, delayed) told {all}\n  listener 1 (group 3, second) told {all}\n", output);
			Assert.Contains("RemoveListener(listener 5 (group 7, first)): True", output);
			// The group -1 listener hears the change to group 3 in frame 2. The delayed listener
			// hears nothing until frame 3, when it gets both PermanentAdd and TemporaryRemove at
			// once.
			Assert.Contains("frame 2, after ChangeMade(PermanentAdd, 3):\n  listener 0 (group 3, first) told PermanentAdd\n  listener 1 (group 3, second) told PermanentAdd\n  listener 3 (group -1, first) told PermanentAdd\nframe 3", output);
			Assert.Contains("frame 3, after ChangeMade(TemporaryRemove, 3):\n  listener 0 (group 3, first) told TemporaryRemove\n  listener 2 (group 3, delayed) told PermanentAdd, TemporaryRemove\n", output);
			Assert.DoesNotContain("listener 4 (group 5, first) told TemporaryRemove", output);
		}

		[Fact]
		public void AListenerThatCallsAgainLaterIsToldAgainAndOneNeedingASecondCallIsCalledTwice()
		{
			var construct = new HostConstruct().Build();
			var events = construct.Module<IChangeEventsRestricted>();
			var calls = new List<string>();
			int later = 0;
			// Both listeners are built with 1, the group passed to ChangeMade below.
			events.AddListener(new BlockGroupChangeListener("later", t => { calls.Add("later " + t); return later-- > 0 ? ChangeEffect.CallAgainLater : ChangeEffect.CompletelyUpToDate; }, 1));
			events.AddListener(new BlockGroupChangeListener("twice", t => { calls.Add("twice " + t); return ChangeEffect.CompletelyUpToDate; }, 1) {RequiresASecondCall = true});
			HostGame.Tick(0.1f, construct);
			// Clears whatever the first tick recorded, so only calls caused by ChangeMade are
			// compared.
			calls.Clear();
			// later is set to 1, so its first call returns CallAgainLater and sets later to 0, and
			// its second returns CompletelyUpToDate. The expected list has the retry of later
			// coming after both calls of twice.
			later = 1;
			events.ChangeMade(ChangeType.PermanentRemove, 1);
			for (int i = 0; i < 4; i++) HostGame.Tick(0.1f, construct);
			construct.Destroy();
			Assert.Equal(new[] {"later PermanentRemove", "twice PermanentRemove", "twice PermanentRemove", "later PermanentRemove"}, calls);
		}

		[Fact]
		public void RemovingAListenerFromAGroupWithNoneIsLoggedAndFails()
		{
			var construct = new HostConstruct().Build();
			bool removed = true;
			// removed starts true, so the False assertion shows that the call ran and returned
			// false.
			string output = Run.Printed(() => removed = construct.Module<IChangeEventsRestricted>().RemoveListener("block", 9));
			construct.Destroy();
			Assert.False(removed);
			Assert.Contains("[Error] we should not be here... we (block) tried to get the collection of block listeners for group 9", output);
		}
	}
}
