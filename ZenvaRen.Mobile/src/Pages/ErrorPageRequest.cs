/*
 * Carries a failure's exception, the page it arose on, and the original request of type TRequest
 * as one read-only object.
 */
using System;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages;

public class ErrorPageRequest<TRequest>
{

    public ErrorPageRequest(Exception exception, Page parentPage, TRequest request) {
        Exception = exception;
        ParentPage = parentPage;
        Request = request;
    }
    public Exception Exception { get; }
    public Page ParentPage { get; }
    public TRequest Request { get; }
}
