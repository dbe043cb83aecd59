// Lets files dropped on the zone go to the page's file input, as if they were picked with it.
export function initializeFileDropZone(dropZoneElement, inputFileContainer) {
    const inputFile = inputFileContainer.querySelector("input[type=file]");
    const onDragOver = e => e.preventDefault();
    const onDrop = e => {
        e.preventDefault();
        inputFile.files = e.dataTransfer.files;
        inputFile.dispatchEvent(new Event("change", { bubbles: true }));
    };
    dropZoneElement.addEventListener("dragover", onDragOver);
    dropZoneElement.addEventListener("drop", onDrop);
    return {
        dispose: () => {
            dropZoneElement.removeEventListener("dragover", onDragOver);
            dropZoneElement.removeEventListener("drop", onDrop);
        }
    };
}
