/*
 * Checks the core's life cycle: a second initialize is a sequence error, and the detection event
 * that initialize fires is taken before terminate. Terminating twice is refused because the SDK is
 * no longer initialized.
 */
using System.Collections.Generic;
using com.selnevel.eos;
using Xunit;

namespace com.selnevel.eos.tests
{
    public class CoreTests
    {
        [Fact]
        public void InitializeTwiceIsASequenceErrorAndTerminateEndsIt()
        {
            using (Stage stage = new Stage())
            {
                Stage.Ok(Stage.Core.initialize());
                Assert.Equal(EOSError.EOS_ERR_BADSEQUENCE, Stage.Core.initialize().ErrorID);
                stage.WaitFor(EOSEvent.EventID.EOS_EVENT_CAMERA_DETECTED);
                Stage.Ok(Stage.Core.terminate());
                Assert.False(Stage.Core.isInitialized());
                Assert.Equal(EOSError.EOS_ERR_NO_INITIALIZED_SDK, Stage.Core.terminate().ErrorID);
            }
        }
    }
}
