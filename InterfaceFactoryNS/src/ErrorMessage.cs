/*
 * Result object pairing a success or failure code with a title, message and detail text. The
 * parameterless constructor means success; both other constructors mark failure, and the one
 * without a category uses E_USER.
 */
namespace InterfaceFactoryNS
{
  public class ErrorMessage
  {
    public enum ErrorE
    {
      S_OK,       // NO ERROR IF USED MUST BE ZERO
      S_FAILED
    };

    public enum ErrorTypeE
    {
      E_USER,
      E_SYSTEM,
      
    }

    public ErrorE error;
    public ErrorTypeE errorType;

    public string messgae { get; set; }

    public string title { get; set; }

    public string detailErrorMessage { get; set; }

    /// <summary>
    /// errorType keeps its default, E_USER, which is the first member, and the text properties stay
    /// null.
    /// </summary>
    public ErrorMessage()
    {
      this.error = ErrorE.S_OK;
    }

    public ErrorMessage(ErrorTypeE _errorType, string _title, string _messgae = "", string _detailErrorMessage = "")
    {
      this.error = ErrorE.S_FAILED;
      this.messgae = _messgae;
      this.title = _title;
      this.detailErrorMessage = _detailErrorMessage;
      this.errorType = _errorType;
    }

    public ErrorMessage(string _title, string _messgae = "", string _detailErrorMessage = "")
    {
      this.error         = ErrorE.S_FAILED;
      this.messgae            = _messgae;
      this.title              = _title;
      this.detailErrorMessage = _detailErrorMessage;
      this.errorType          = ErrorTypeE.E_USER;
    }

    public bool NoError()
    {
      return this.error == ErrorE.S_OK;
    }

    /// <summary>
    /// Compares with zero, so it depends on S_OK being the first member with value 0, as the
    /// comment on S_OK requires.
    /// </summary>
    public bool Error()
    {
      return this.error != 0;
    }
  }
}
