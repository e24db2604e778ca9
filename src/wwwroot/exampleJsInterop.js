// Asks the user in the browser's prompt; ExampleJsInterop.Prompt calls this.
window.exampleJsFunctions = {
    showPrompt: function (message) {
        return prompt(message, '');
    }
};
