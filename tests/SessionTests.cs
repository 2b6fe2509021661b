/*
 * Tests session sign-on, along with the SignOn helper the other test classes use to get an open
 * session. A session must be initialized with Init before Open or OpenWithToken can sign it on.
 * Each refusal arrives as a SessionException whose Reason names the cause. A token created by one
 * session signs on another until the token is deleted, and Dispose leaves a session closed.
 */
using System;
using RALTAZA.Advantage;
using Xunit;

namespace RALTAZA.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Defaults to SAMLTD. The session date is fixed, so date-dependent checks elsewhere give
        /// the same answers on every run.
        /// </summary>
        internal static Session SignOn(string company = "SAMLTD")
        {
            Session session = new Session();
            session.Init("", "OE", "OE0520", "68A");
            session.Open("ADMIN", "ADMIN", company, new DateTime(2026, 12, 14), 0);
            return session;
        }

        [Fact]
        public void OpenSignsOnAndReportsTheSession()
        {
            using (Session session = SignOn())
            {
                Assert.True(session.IsOpened);
                Assert.Equal("ADMIN", session.UserID);
                Assert.Equal("SAMLTD", session.CompanyID);
                Assert.Equal("Sample Company Limited", session.CompanyName);
                Assert.Equal(new DateTime(2026, 12, 14), session.SessionDate);
                Assert.Equal("OE", session.AppID);
                // A clone keeps the user and signs on to the company it is given, which may differ
                // from the original's.
                using (Session clone = session.Clone("SAMLTD"))
                {
                    Assert.True(clone.IsOpened);
                    Assert.Equal("ADMIN", clone.UserID);
                    Assert.Equal("SAMLTD", clone.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite).Company.OrgID);
                }
                using (Session clone = session.Clone("SAMINC"))
                    Assert.Equal("SAMINC", clone.CompanyID);
            }
        }

        /// <summary>
        /// A wrong password gives BadSignon, an unknown user gives BadUserID and an unknown company
        /// gives BadOpenParams; in each case the session stays closed.
        /// </summary>
        [Theory]
        [InlineData("ADMIN", "WRONG", "SAMLTD", SessionExceptionReason.BadSignon)]
        [InlineData("NOBODY", "ADMIN", "SAMLTD", SessionExceptionReason.BadUserID)]
        [InlineData("ADMIN", "ADMIN", "NOSUCH", SessionExceptionReason.BadOpenParams)]
        public void OpenRefusesBadSignOn(string user, string password, string company, SessionExceptionReason reason)
        {
            using (Session session = new Session())
            {
                session.Init("", "OE", "OE0520", "68A");
                SessionException e = Assert.Throws<SessionException>(() => session.Open(user, password, company, DateTime.Today, 0));
                Assert.Equal(reason, e.Reason);
                Assert.False(session.IsOpened);
            }
        }

        [Fact]
        public void OpenBeforeInitIsRefused()
        {
            Session session = new Session();
            // Calling Open without Init is refused with NotInitialized.
            SessionException e = Assert.Throws<SessionException>(() => session.Open("ADMIN", "ADMIN", "SAMLTD", DateTime.Today, 0));
            Assert.Equal(SessionExceptionReason.NotInitialized, e.Reason);
        }

        [Fact]
        public void TokenFromAnotherSessionSignsOnUntilDeleted()
        {
            using (Session first = SignOn())
            {
                first.CreateUserToken(60, out string token);
                using (Session second = new Session())
                {
                    // The second session is initialized for a different program, yet it takes its
                    // user and company from the token.
                    second.Init("", "OE", "OE1100", "68A");
                    second.OpenWithToken(token, new DateTime(2026, 12, 14), 0);
                    Assert.Equal("ADMIN", second.UserID);
                    Assert.Equal("SAMLTD", second.CompanyID);
                }
                // Deleting the token makes any later sign-on with it fail with BadSignon.
                first.DeleteUserToken(token);
                using (Session third = new Session())
                {
                    third.Init("", "OE", "OE1100", "68A");
                    SessionException e = Assert.Throws<SessionException>(() => third.OpenWithToken(token, DateTime.Today, 0));
                    Assert.Equal(SessionExceptionReason.BadSignon, e.Reason);
                }
            }
        }

        [Fact]
        public void OpenWinSignsOnTheMappedWindowsUserWithItsPassword()
        {
            using (Session session = new Session())
            {
                session.Init("", "OE", "OE0520", "68A");
                // The wrong password is refused first. The same session can then sign on with the
                // right password as the mapped user CLERK, and the lookup for that domain and user
                // also returns CLERK.
                SessionException e = Assert.Throws<SessionException>(() => session.OpenWin("WORKGROUP", "clerk", "wrong", "SAMLTD", DateTime.Today, 0));
                Assert.Equal(SessionExceptionReason.BadSignon, e.Reason);
                session.OpenWin("WORKGROUP", "clerk", "secret", "SAMLTD", new DateTime(2026, 12, 14), 0);
                Assert.Equal("CLERK", session.UserID);
                Assert.Equal("SAMLTD", session.CompanyID);
                session.GetRaltazaUserID("WORKGROUP", "clerk", out string raltazaUserID);
                Assert.Equal("CLERK", raltazaUserID);
            }
        }

        [Fact]
        public void DisposeClosesTheSession()
        {
            Session session = SignOn();
            session.Dispose();
            // After Dispose the session reports itself as not opened.
            Assert.False(session.IsOpened);
        }
    }
}
