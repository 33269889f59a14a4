/*
 * Checks the Entities request validation, error-code helper and ToString text through their exact
 * outputs.
 */
using System;
using System.Linq;
using Entities.Common;
using Entities.Helpers;
using Entities.Request;
using Xunit;

namespace Tests
{
    public class EntitiesTests
    {
        [Fact]
        public void Validate_CompleteRequestIsOk_IncompleteOneGivesTheThreeMessages()
        {
            // A project name with one unique field name and value is enough; Messages is then an
            // empty string, not null.
            var complete = new FindIdRequest
            {
                ProjectName = "Bravovio",
                UniqueFieldNames = new[] { "tSerial" },
                UniqueFieldValues = new[] { "SN-1" }
            }.Validate();
            Assert.True(complete.IsOk);
            Assert.Equal(string.Empty, complete.Messages);

            // An empty name array counts as missing, like the unset fields. Each message starts
            // with a line break, and the text is compared character for character, spaces
            // included.
            var incomplete = new FindIdRequest { UniqueFieldNames = new string[0] }.Validate();
            Assert.False(incomplete.IsOk);
            Assert.Equal(Environment.NewLine + "The project Name is required"
                + Environment.NewLine + "The Unique Field Names  is required"
                + Environment.NewLine + "The Unique Field Values  is required", incomplete.Messages);
        }

        [Fact]
        public void WithErrors_EmptyMessageThrows()
        {
            // Even an empty, non-null message gives ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new ValidationResult().WithErrors(""));
        }

        [Fact]
        public void GetErrorCode_GivesOneErrorCodeForTheOperationResult()
        {
            var result = new OperationResult { ErrorCodes = ErrorId.EntityValidation.GetErrorCode("bad request") };

            // Assert.Single fails unless GetErrorCode produced exactly one code.
            var code = Assert.Single(result.ErrorCodes);
            Assert.Equal(ErrorId.EntityValidation, code.ErrorId);
            Assert.Equal("bad request", code.ErrorMessage);
        }

        [Fact]
        public void ToString_IsTypeNameFollowedByJson()
        {
            var request = new FindIdRequest { ProjectName = "Bravovio", UniqueFieldNames = new[] { "tSerial" } };

            // The type name is followed directly by JSON of the properties in the order shown,
            // unset ones as null and LocationLevel as 0.
            Assert.Equal("FindIdRequest{\"UserName\":null,\"ProjectName\":\"Bravovio\",\"UniqueFieldNames\":[\"tSerial\"],"
                + "\"UniqueFieldValues\":null,\"Location\":null,\"LocationLevel\":0,\"WhereFilter\":null}", request.ToString());
        }
    }
}
