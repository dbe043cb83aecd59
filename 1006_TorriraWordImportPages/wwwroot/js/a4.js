// Portal helpers for the Word import page: the portal frame's top buttons and the upload events
// sent to the Matomo tracker (when the page has one).
export function disableTopButtons() {
    document.querySelectorAll(".top-buttons button").forEach(b => b.disabled = true);
}

function track(trackerUrl, action) {
    const paq = window._paq;
    if (paq && trackerUrl) {
        paq.push(["setTrackerUrl", trackerUrl]);
        paq.push(["trackEvent", "WordImport", action]);
    }
}

export function InitializeUploadEvent(trackerUrl) {
    track(trackerUrl, "UploadStarted");
}

export function CompleteUploadEvent(trackerUrl) {
    track(trackerUrl, "UploadCompleted");
}
